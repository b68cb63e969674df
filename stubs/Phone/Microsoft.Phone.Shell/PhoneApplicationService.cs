// Stand-in for the phone's PhoneApplicationService: the app's lifetime events, raised by the phone.
using System;

namespace Microsoft.Phone.Shell
{
    /// <summary>
    /// Unlike the phone's class, this stub keeps no State and has no Current property.
    /// </summary>
    public class PhoneApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void OnLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        internal void OnClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }

        internal void OnActivated()
        {
            if (Activated != null)
                Activated(this, new ActivatedEventArgs());
        }

        internal void OnDeactivated()
        {
            if (Deactivated != null)
                Deactivated(this, new DeactivatedEventArgs());
        }
    }
}
