/*
 * Page for picking a carat that wraps the calculator held by App.ViewModel in a
 * CaratSelectorViewModel and binds it. It passes the selected item to ChangeUnit and navigates
 * back.
 */
namespace GoldMind.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using Microsoft.Phone.Controls;
    using GoldMind.ViewModels;
using Microsoft.Phone.Shell;

    public partial class CaratSelector : PhoneApplicationPage
    {

        private CaratSelectorViewModel _vm;
        /// <summary>
        /// This is set on Loaded. Selection changes before that are ignored, so only changes after
        /// the page has loaded navigate back.
        /// </summary>
        private bool _loaded = false;

        public CaratSelector()
        {
            InitializeComponent();
            _vm = new CaratSelectorViewModel(App.ViewModel.Calculator);
            DataContext = _vm;
            _vm.FindIndex();
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(_loaded){
                _vm.ChangeUnit(e.AddedItems[0]);
                this.NavigationService.GoBack();
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            _loaded = true;
        }
    }
}
