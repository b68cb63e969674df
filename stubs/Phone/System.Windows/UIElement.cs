// Stand-in for Silverlight's UIElement: the input events an element takes from the user.
using System;
using System.Windows.Input;

namespace System.Windows
{
    public class UIElement : DependencyObject
    {
        public event RoutedEventHandler GotFocus;

        public event RoutedEventHandler LostFocus;

        public event EventHandler<KeyEventArgs> KeyDown;

        public event EventHandler<KeyEventArgs> KeyUp;

        public event EventHandler<MouseButtonEventArgs> MouseLeftButtonDown;

        internal void OnGotFocus()
        {
            if (GotFocus != null)
                GotFocus(this, new RoutedEventArgs());
        }

        internal void OnLostFocus()
        {
            if (LostFocus != null)
                LostFocus(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Raises KeyDown on this element only, whereas Silverlight's KeyDown bubbles up through
        /// the parent elements until handled.
        /// </summary>
        internal void OnKeyDown(KeyEventArgs e)
        {
            if (KeyDown != null)
                KeyDown(this, e);
        }

        internal void OnKeyUp(KeyEventArgs e)
        {
            if (KeyUp != null)
                KeyUp(this, e);
        }

        internal void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (MouseLeftButtonDown != null)
                MouseLeftButtonDown(this, e);
        }
    }
}
