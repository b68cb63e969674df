// Stand-in for the phone's PhoneApplicationFrame: makes the page that a URI names, shows it,
// and keeps the back stack.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : FrameworkElement
    {
        private readonly Stack<PhoneApplicationPage> _backStack = new Stack<PhoneApplicationPage>();
        private readonly NavigationService _navigationService;

        public PhoneApplicationFrame()
        {
            _navigationService = new NavigationService(this);
            if (First == null)
                First = this;
        }

        /// <summary>
        /// The app's first frame, the one the phone navigates to the default page.
        /// </summary>
        internal static PhoneApplicationFrame First { get; private set; }

        internal PhoneApplicationPage Content { get; private set; }

        internal bool CanGoBack
        {
            get { return _backStack.Count > 0; }
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// The page is made and shown on the UI thread after the caller's work.
        /// </summary>
        internal bool Navigate(Uri source)
        {
            Dispatcher.Current.BeginInvoke(() => Show(Create(source), true));
            return true;
        }

        /// <summary>
        /// Throws InvalidOperationException on the first page.
        /// </summary>
        internal void GoBack()
        {
            if (!CanGoBack)
                throw new InvalidOperationException("There is no page to go back to.");
            PhoneApplicationPage page = _backStack.Pop();
            Dispatcher.Current.BeginInvoke(() => Show(page, false));
        }

        private PhoneApplicationPage Create(Uri source)
        {
            try
            {
                Assembly assembly = Application.Current.GetType().Assembly;
                XElement root = XamlLoader.Read(assembly, source.OriginalString.TrimStart('/'));
                string type = (string)root.Attribute(XamlLoader.Xaml + "Class");
                return (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(type, true));
            }
            catch (Exception e)
            {
                Exception error = e is TargetInvocationException ? e.InnerException : e;
                var args = new NavigationFailedEventArgs();
                if (NavigationFailed != null)
                    NavigationFailed(this, args);
                if (!args.Handled)
                    ExceptionDispatchInfo.Capture(error).Throw();
                return null;
            }
        }

        /// <summary>
        /// Raises Navigated, gives the page's bindings their values, then raises Loaded.
        /// </summary>
        private void Show(PhoneApplicationPage page, bool forward)
        {
            if (page == null)
                return;
            if (forward && Content != null)
                _backStack.Push(Content);
            Content = page;
            page.NavigationService = _navigationService;
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
            page.RefreshBindings();
            page.OnLoaded();
        }
    }
}
