// Stand-in for Silverlight's System.Windows.Application: the app object, its resources, its
// lifetime objects and the XAML loading of its components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        /// <summary>
        /// Raises UnhandledException; true when a handler marked the exception handled.
        /// </summary>
        internal bool OnUnhandledException()
        {
            var args = new ApplicationUnhandledExceptionEventArgs();
            if (UnhandledException != null)
                UnhandledException(this, args);
            return args.Handled;
        }
    }
}
