/*
 * Unit picker page whose view model gets its selection target from App.ViewModel and which closes
 * after the user chooses a unit.
 */
using System.Windows;
using System.Windows.Controls;
using GoldMind.ViewModels;


namespace GoldMind.Views
{
    public partial class UnitSelector
    {

        UnitSelectorViewModel _vm;
        private bool _loaded;

        public UnitSelector()
        {
            InitializeComponent();

            _vm = new UnitSelectorViewModel(App.ViewModel.CurrentUnitSelect());
            DataContext = _vm;
            _vm.FindIndex();
        }

        /// <summary>
        /// Only changes after Loaded count, so any selection raised while the list is being bound
        /// and set up neither picks a unit nor leaves the page.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_loaded)
            {
                _vm.ChangeUnit(e.AddedItems[0]);
                NavigationService.GoBack();
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            _loaded = true;
        }

      
    }
}
