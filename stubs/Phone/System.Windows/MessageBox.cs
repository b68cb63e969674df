// Stand-in for Silverlight's MessageBox: the phone prints the message and the user answers OK.
using System;

namespace System.Windows
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine("message box: " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
