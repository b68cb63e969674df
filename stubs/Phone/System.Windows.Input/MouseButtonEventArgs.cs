// Stand-in for Silverlight's MouseButtonEventArgs: a tap.
namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }
}
