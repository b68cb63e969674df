// Stand-in for Silverlight's KeyEventArgs: the key pressed and its platform code.
namespace System.Windows.Input
{
    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key, int platformKeyCode)
        {
            Key = key;
            PlatformKeyCode = platformKeyCode;
        }

        public Key Key { get; private set; }

        public int PlatformKeyCode { get; private set; }

        /// <summary>
        /// Set on KeyDown, it keeps the key's character out of the text.
        /// </summary>
        public bool Handled { get; set; }
    }
}
