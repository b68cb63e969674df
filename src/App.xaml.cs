/*
 * Application object that holds one shared MainViewModel built around a GoldPriceWebServiceClient
 * and asks it to save price data when the app is deactivated or closed. The ViewModel getter
 * creates that instance lazily, and launch and activation each replace it with a new one. The
 * class also builds the root frame once and makes it the visual root after the first navigation.
 */
namespace GoldMind
{
    using System.Diagnostics;
    using System.Resources;
    using System.Windows;
    using System.Windows.Navigation;
    using GoldMind.ViewModels;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;

    public partial class App : Application
    {
        static App()
        {}

        /// <summary>
        /// The getter creates an instance only when none exists. Application_Launching and
        /// Application_Activated overwrite this field, so a reference taken earlier keeps pointing
        /// at the old instance.
        /// </summary>
        private static MainViewModel viewModel = null;
        public static MainViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = new MainViewModel(new GoldPriceWebService.GoldPriceWebServiceClient());
                }
                return viewModel;
            }
        }

        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            UnhandledException += Application_UnhandledException;

            InitializeComponent();

            InitializePhoneApplication();
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            viewModel = new MainViewModel(new GoldPriceWebService.GoldPriceWebServiceClient());
        }

        private void Application_Activated(object sender,
                                           ActivatedEventArgs e)
        {
            viewModel = new MainViewModel(new GoldMind.GoldPriceWebService.GoldPriceWebServiceClient());
        }

        private void Application_Deactivated(object sender,
                                             DeactivatedEventArgs e)
        {
            // Saving happens on both deactivation and closing, because a deactivated app can be
            // ended without receiving Closing.
            viewModel.SavePriceData();
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            viewModel.SavePriceData();
        }

        private void RootFrame_NavigationFailed(object sender,
                                                NavigationFailedEventArgs e)
        {
            // This only breaks into an attached debugger; without one, the failure is not handled
            // here.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender,
                                                    ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is never set, so the exception stays unhandled once the debugger step is
            // over.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            // The guard makes repeated calls do nothing, so the frame and its handlers are created
            // only once.
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender,
                                                        NavigationEventArgs e)
        {
            // RootVisual is assigned only after the first navigation completes, and the handler
            // then unsubscribes itself so this runs once.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

    }
}
