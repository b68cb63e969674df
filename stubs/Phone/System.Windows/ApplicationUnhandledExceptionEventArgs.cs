// Stand-in for Silverlight's ApplicationUnhandledExceptionEventArgs: whether a handler handled
// the exception.
using System;

namespace System.Windows
{
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}
