// Stand-in for Silverlight's RoutedEventArgs and RoutedEventHandler.
using System;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }
}
