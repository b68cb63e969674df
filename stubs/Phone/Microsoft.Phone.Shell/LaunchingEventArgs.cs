// Stand-in for the phone's LaunchingEventArgs.
using System;

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs
    {
    }
}
