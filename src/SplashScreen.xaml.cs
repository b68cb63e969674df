/*
 * Splash control that switches its progress bar to indeterminate animation once the control has
 * loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace GoldMind
{
    public partial class SplashScreen : UserControl
    {
        public SplashScreen()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            performanceProgressBar1.IsIndeterminate = true;
        }
    }
}
