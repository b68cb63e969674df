// Stand-in for Silverlight's NavigationFailedEventArgs: whether a handler handled the failure.
namespace System.Windows.Navigation
{
    public class NavigationFailedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}
