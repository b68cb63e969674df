/*
 * Page for picking a currency. Its view model targets whichever object App.ViewModel currently
 * names as the currency target, and on creation the list selection is set to match that object's
 * currency.
 */
using System.Windows;
using Microsoft.Phone.Controls;
using GoldMind.ViewModels;
using System.Windows.Controls;

namespace GoldMind.Views
{
    public partial class CurrencySelector : PhoneApplicationPage
    {
        CurrencySelectorViewModel _vm;
        /// <summary>
        /// Stays false until the page's Loaded event, so selection changes raised while the list is
        /// first filled and positioned are ignored rather than taken as a pick.
        /// </summary>
        bool _loaded = false;

        // Constructor
        public CurrencySelector()
        {
            InitializeComponent();
            _vm = new CurrencySelectorViewModel(App.ViewModel.CurrentCurrencySelect(), App.ViewModel.Model);
            this.DataContext = _vm;
            _vm.FindIndex();
           
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_loaded)
            { 
                // Uses the first newly selected item, then returns to the previous page.
                _vm.ChangeCurrency(e.AddedItems[0]);
                this.NavigationService.GoBack();
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            _vm.CheckAvaibleCurrencys();
            _loaded = true;           
        }

    }
}
