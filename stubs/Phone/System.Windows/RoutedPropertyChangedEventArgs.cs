// Stand-in for Silverlight's RoutedPropertyChangedEventArgs: the new value of a change.
namespace System.Windows
{
    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        internal RoutedPropertyChangedEventArgs(T newValue)
        {
            NewValue = newValue;
        }

        public T NewValue { get; private set; }
    }
}
