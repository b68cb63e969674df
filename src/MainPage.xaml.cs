/*
 * Connects the shared App.ViewModel to the main screen, waits for the first full price load under
 * a time-out, and passes the user's picks and typed weights on to the view model. The constructor
 * chooses the path: with a network it sets the data context, hooks the events and creates a timer
 * without starting it; without one it returns to the previous page. Each Loaded event arms the
 * timer and subscribes to LoadDone. Whichever comes first, TimeOut or view_LoadDone, stops the
 * timer and sets _timer to null, which tells the other path it has nothing left to do. The picker
 * focus handlers set a selection target on the view model and then open a selector page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using GoldMind.ViewModels;
using GoldMind.GoldPriceWebService;
using GoldMind.Enum;
using GoldMind.Views;
using GoldMind.Model;
using System.Windows.Threading;
using System.Net.NetworkInformation;



namespace GoldMind
{
    public partial class MainPage : PhoneApplicationPage
    {

        public ObservableCollection<KeyValuePair<string, Currency>> Currencys = new ObservableCollection<KeyValuePair<string, Currency>>();
        /// <summary>
        /// Created only when a network was found. It is null otherwise, and null again once the
        /// load or the time-out has finished, so every handler checks it before use.
        /// </summary>
        DispatcherTimer _timer;

        // Constructor
        public MainPage()
        {
            InitializeComponent();



            // InternetIsAvailable shows the warning itself, so this branch only decides whether to
            // bind or to go back.
            if (InternetIsAvailable() == true) // Internet connection is available
            {
               DataContext = App.ViewModel;
               Loaded += new RoutedEventHandler(MainPage_Loaded);
               // UpdateDone ends the refresh animation that a tap on the update canvas starts.
               App.ViewModel.UpdateDone += new PriceCache.LoadDone(view_UpdateDone);

                // Left unstarted here; the Loaded handlers set its interval, attach TimeOut and
                // start it.
                _timer = new DispatcherTimer();
               
            }
            else
            {
                
                // NavigationService is given only once the page is shown, so going back waits for
                // Loaded.
                Loaded += (sender, e) => NavigationService.GoBack();
            }
            
        }

        /// <summary>
        /// Runs when no complete load arrived within the interval. The timer is stopped, detached
        /// and nulled first, so a later view_LoadDone skips its timer block and the time-out cannot
        /// fire again; then the user is told and sent back.
        /// </summary>
        void TimeOut(object sender, EventArgs e)
        {
           
            _timer.Stop();
            _timer.Tick -= new EventHandler(TimeOut);
            _timer = null;

           

           MessageBoxResult res = MessageBox.Show("Can't connect to server try again later");

            if (res == System.Windows.MessageBoxResult.OK)
            {
                NavigationService.GoBack();
            }


        }

        /// <summary>
        /// Same start-up as MainPage_Loaded, but with a 30 second limit and the progress bar left
        /// determinate; it arms the timer only while _timer still exists.
        /// </summary>
        private void LoadScreen_Loaded(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;


            performanceProgressBar1.IsIndeterminate = false;

            if (_timer != null)
            {
                _timer.Tick += new EventHandler(TimeOut);
                _timer.Interval = new TimeSpan(0, 0, 30);
                _timer.Start();
            }

            
            var viewmodel = App.ViewModel;
            // This and MainPage_Loaded both subscribe, and Loaded comes again each time the page is
            // shown, so a handler is removed before it is added and runs once.
            viewmodel.LoadDone -= new PriceCache.LoadDone(view_LoadDone);
            viewmodel.LoadDone += new PriceCache.LoadDone(view_LoadDone);

        }

        /// <summary>
        /// Raised by the view model when a refresh has finished; stops the animation begun in
        /// Canvas_MouseLeftButtonDown.
        /// </summary>
        void view_UpdateDone()
        {
            UpdateStoryboard.Stop();
        }


        /// <summary>
        /// Reached either from the LoadDone event or directly from MainPage_Loaded when the data is
        /// already loaded. The timer block runs only on the first of these calls, because it nulls
        /// _timer, so the cursor is reset only then.
        /// </summary>
        public void view_LoadDone()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Tick -= new EventHandler(TimeOut);
                _timer = null;
                this.Cursor = Cursors.None;
            }


            performanceProgressBar1.IsIndeterminate = false;
            

            // Both lists are assigned again on every call, so a later call rebinds them to the
            // view model's current collections.
            CurrencyCalculatorSetting.ItemsSource = App.ViewModel.Calculator.Curs;
            CurrencySetting.ItemsSource = App.ViewModel.Currencys;
           
            int CurrencyIndex = App.ViewModel.FindCurrentCurrencyIndex();

            // Any exception from setting the index is swallowed, so the selection handlers below
            // are still attached.
            try
            {
                CurrencySetting.SelectedIndex = CurrencyIndex; //when the application loads this might throw an exception
            }
            catch (Exception) { }


            // Remove-then-add keeps exactly one SelectionChanged subscription per list, however
            // often this method runs.
            CurrencySetting.SelectionChanged -= new SelectionChangedEventHandler(CurrencySetting_SelectionChanged);
            CurrencySetting.SelectionChanged += new SelectionChangedEventHandler(CurrencySetting_SelectionChanged);
            CurrencyCalculatorSetting.SelectionChanged -= new SelectionChangedEventHandler(CurrencyCalculatorSetting_SelectionChanged);
            CurrencyCalculatorSetting.SelectionChanged += new SelectionChangedEventHandler(CurrencyCalculatorSetting_SelectionChanged);

        }

        /// <summary>
        /// Shows the warning itself when no network interface reports a connection, so callers only
        /// branch on the returned flag.
        /// </summary>
        private bool InternetIsAvailable()
        {
            bool InternetIsAvailable = NetworkInterface.GetIsNetworkAvailable();
            

            if (InternetIsAvailable == false)
            {
                MessageBox.Show("No internet connection is available." +
                           "\n" + "This application will not work without an internet connection. Please try again later.");

                return false;
            }
            else 
            {
                return true;
            }

           
        }

        /// <summary>
        /// Arms the 40 second time-out, switches the progress bar to indeterminate and waits for
        /// LoadDone.
        /// </summary>
        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            if (_timer != null)
            {
                _timer.Tick += new EventHandler(TimeOut);
                _timer.Interval = new TimeSpan(0,0,40);
                _timer.Start();
                performanceProgressBar1.IsIndeterminate = true;
            }

            

            var viewmodel = App.ViewModel;
            viewmodel.LoadDone -= new PriceCache.LoadDone(view_LoadDone);
            viewmodel.LoadDone += new PriceCache.LoadDone(view_LoadDone);

            // When MainViewModel.Loaded is already set, the load event may already have been
            // raised, so the list setup runs directly instead of waiting for it.
            if (MainViewModel.Loaded)
            {
                view_LoadDone();
            }

            // The unit and carat pickers are hooked here, not in view_LoadDone; remove-then-add
            // keeps one handler per picker across repeated Loaded events.
            UnitSetting.SelectionChanged -= new SelectionChangedEventHandler(UnitSetting_SelectionChanged);
            UnitSetting.SelectionChanged += new SelectionChangedEventHandler(UnitSetting_SelectionChanged);
            UnitCalculatorSetting.SelectionChanged -= new SelectionChangedEventHandler(UnitCalculatorSetting_SelectionChanged);
            UnitCalculatorSetting.SelectionChanged += new SelectionChangedEventHandler(UnitCalculatorSetting_SelectionChanged);
            CaratCalculatorSetting.SelectionChanged -= new SelectionChangedEventHandler(CaratCalculatorSetting_SelectionChanged);
            CaratCalculatorSetting.SelectionChanged += new SelectionChangedEventHandler(CaratCalculatorSetting_SelectionChanged);
        }


        /// <summary>
        /// Calculator variant of SettingCurrencySelect_GotFocus: the view model is pointed at the
        /// calculator before the selector page opens.
        /// </summary>
        private void CurrencyWeight_GotFocus(object sender, RoutedEventArgs e)
        {
            App.ViewModel.CalculatorCurrencySelect();
            NavigationService.Navigate(new Uri("/Views/CurrencySelector.xaml", UriKind.Relative));
        }

        /// <summary>
        /// UnitSelector's constructor reads App.ViewModel.CurrentUnitSelect(), so
        /// CalculatorUnitSelect must run before the navigation.
        /// </summary>
        private void UnitText_GotFocus(object sender, RoutedEventArgs e)
        {

            App.ViewModel.CalculatorUnitSelect();
            NavigationService.Navigate(new Uri("/Views/UnitSelector.xaml", UriKind.Relative)); 
        }

        /// <summary>
        /// The null check skips slider changes that arrive while the view model has no Calculator.
        /// </summary>
        private void CaratSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (App.ViewModel.Calculator != null)
                App.ViewModel.Calculator.ChangeCarat(e.NewValue);

        }

        /// <summary>
        /// Unlike the unit and currency pickers, no selection target is set before the carat
        /// selector opens.
        /// </summary>
        private void CaratText_GotFocus(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Views/CaratSelector.xaml", UriKind.Relative)); 
        }

        /// <summary>
        /// Settings variant of UnitText_GotFocus: the settings become the target that UnitSelector
        /// reads in its constructor.
        /// </summary>
        private void SettingUnitSelect_GotFocus(object sender, RoutedEventArgs e)
        {
            App.ViewModel.SettingUnitSelect();
            NavigationService.Navigate(new Uri("/Views/UnitSelector.xaml", UriKind.Relative)); 
        }

        private void SettingCurrencySelect_GotFocus(object sender, RoutedEventArgs e)
        {
            App.ViewModel.SettingCurrencySelect();
            NavigationService.Navigate(new Uri("/Views/CurrencySelector.xaml", UriKind.Relative)); 
        }


        /// <summary>
        /// Commits the typed weight to the calculator once editing ends, not on every key.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
                App.ViewModel.Calculator.NewWeight();
        }


        /// <summary>
        /// Same commit for the weight field that belongs to the view model itself.
        /// </summary>
        private void TextBox_LostFocus_1(object sender, RoutedEventArgs e)
        {
                App.ViewModel.NewWeight();

        }

        /// <summary>
        /// Checks each key before it reaches the box. The character it would add is appended to the
        /// current text, and the key is blocked unless the result is digits with at most one dot
        /// after a leading digit.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Deletion keys always pass, since removing characters is never checked.
            if (e.Key == System.Windows.Input.Key.Back)
                return;
            if (e.Key == System.Windows.Input.Key.Delete)
                return;

            String valToCheck = "";

            // Both of these platform key codes are taken as the decimal point.
            if (e.PlatformKeyCode == 188 || e.PlatformKeyCode == 190)
            {
                valToCheck += ".";
            }
            else
            {
              // Key names become their digit by dropping the prefix; for example, D7 gives 7 and
              // NumPad3 gives 3.
              valToCheck += e.Key.ToString().Replace("D", "").Replace("NumPad", "");
            }


            // The new character is taken to land at the end, wherever the caret is. Example: text
            // 12.5 with the dot key gives 12.5., which fails the pattern, so the key is blocked;
            // text 12 with D5 gives 125, which passes.
            String newText = (sender as TextBox).Text + valToCheck;

            string regex = "^[0-9]+[.]?[0-9]*$";

            Regex r = new Regex(regex, RegexOptions.IgnoreCase);
                             
            e.Handled = !r.IsMatch(newText); //if valid then text is changed
        }

        /// <summary>
        /// Removes every listed string from the box's text, then puts the caret at the end of the
        /// rewritten text.
        /// </summary>
        private void checkNumericInput(TextBox inputControl, bool allowDecimals) 
        {
            String[] charsToRemove = new String[] { "*", "#", ",", "(", ")", "x", "-", "+", " ", "@", " " };
            // Without decimals the final entry is overwritten with a dot, so dots are removed
            // along with the other characters.
            if (!allowDecimals)
                charsToRemove[charsToRemove.Length - 1] = ".";

            foreach (var c in charsToRemove)
            {
                inputControl.Text = inputControl.Text.Replace(c, "");
            }
            inputControl.SelectionStart = inputControl.Text.Length;
            
        }
 

        /// <summary>
        /// Starts a fresh price fetch and the update animation; view_UpdateDone stops the animation
        /// when the view model reports the refresh.
        /// </summary>
        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        
            App.ViewModel.UpdataPrice();
            UpdateStoryboard.Begin();

        }

        private void Canvas_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            App.ViewModel.OpenBrowser("http://en.wikipedia.org/wiki/Gold");
        }

        private void Canvas_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
             App.ViewModel.OpenBrowser("http://www.google.se/m?q=buy+gold");
        }

        /// <summary>
        /// Cleans the box after every key with checkNumericInput, with decimals not allowed.
        /// </summary>
        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            checkNumericInput((TextBox)sender, false);

        }

        /// <summary>
        /// SelectedItem is null while the list is emptied or rebound, and the check skips that
        /// case. Each item is a name-to-currency pair, and only the currency is stored.
        /// </summary>
        private void CurrencySetting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CurrencySetting.SelectedItem != null)
            {
                App.ViewModel.CurrentCurrency = ((KeyValuePair<string, Currency>)CurrencySetting.SelectedItem).Value;
            }
        }

        /// <summary>
        /// Same pattern for the global unit.
        /// </summary>
        private void UnitSetting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (UnitSetting.SelectedItem != null)
                App.ViewModel.CurrentUnit = ((KeyValuePair<string, Unit>)UnitSetting.SelectedItem).Value;
        }

        /// <summary>
        /// Sets the calculator's own currency, which is separate from the global one set by
        /// CurrencySetting.
        /// </summary>
        private void CurrencyCalculatorSetting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CurrencyCalculatorSetting.SelectedItem != null)
            {
                App.ViewModel.Calculator.Currency = ((KeyValuePair<string, Currency>)CurrencyCalculatorSetting.SelectedItem).Value;
            }
        }

        private void UnitCalculatorSetting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (UnitCalculatorSetting.SelectedItem != null)
                App.ViewModel.Calculator.Unit = ((KeyValuePair<string, Unit>)UnitCalculatorSetting.SelectedItem).Value;
        }

        /// <summary>
        /// Carat picks go only to the calculator.
        /// </summary>
        private void CaratCalculatorSetting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CaratCalculatorSetting.SelectedItem != null)
                App.ViewModel.Calculator.Carat = ((KeyValuePair<string, Carat>)CaratCalculatorSetting.SelectedItem).Value;
        }

    }


}
