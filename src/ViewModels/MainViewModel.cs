/*
 * View model for the main gold-price screen. It keeps the chosen currency, unit and weight in
 * settings, asks a PriceCache for prices, and recomputes the user's gold value when price, unit or
 * weight changes. The constructor loads settings, subscribes to the cache's events, restores any
 * saved price data and cache, then requests prices for the current currency. Price updates for
 * currencies other than the selected one are ignored. Loading finishes either from restored data
 * or from the first matching update. Selector pages find their target, this object or the
 * calculator, through the cache's CurrentUnitSelect and CurrentCurrencySelect slots.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using Microsoft.Phone.Tasks;
using GoldMind.GoldPriceWebService;
using GoldMind.Model;
using GoldMind;
using System.Collections.Generic;

namespace GoldMind.ViewModels
{
    public class MainViewModel : DependencyObject, IUnitSelectSupport, ICurrencySelectSupport
    {

        // View Model Data
        #region View Model Data
        private AppSettings _settings;
        /// <summary>
        /// Source of prices and the currency list. It also stores which object the unit and
        /// currency selector pages act on.
        /// </summary>
        private PriceCache _model;

        public ObservableCollection<KeyValuePair<string,Currency>> Currencys{ get; set; }
        /// <summary>
        /// Builds a (name, currency) pair for each currency the cache reports, sorts the pairs by
        /// name, and appends them to Currencys.
        /// </summary>
        private void AddCurrencys()
        {
            List<KeyValuePair<string, Currency>> list = new List<KeyValuePair<string, Currency>>();
            
            foreach (Currency cur in _model.Currencys)
            {
                list.Add(new KeyValuePair<string, Currency>(_model.getCurrencyName(cur), cur));
            }

            // Null or empty names sort before all others. Two empty names compare equal, and
            // non-empty names compare with CompareTo.
            list.Sort(delegate(KeyValuePair<string, Currency> one, KeyValuePair<string, Currency> two)
            {
                if (!string.IsNullOrEmpty(one.Key) || !string.IsNullOrEmpty(two.Key))
                {
                    if (!string.IsNullOrEmpty(one.Key))
                    {
                        if (!string.IsNullOrEmpty(two.Key))
                            return one.Key.CompareTo(two.Key);
                        else
                            return 1;
                    }
                    else
                        return -1;
                }
                else
                    return 0;
            });


            foreach(KeyValuePair<string,Currency> cur in list)
            {
                Currencys.Add(cur);
            }

           

        }

        /// <summary>
        /// Adds each cache currency not already present as an equal pair. Pairs compare on both
        /// name and currency, so a currency whose name changed counts as new.
        /// </summary>
        internal void CheckAvaibleCurrencys()
        {
            bool changed = false;
            foreach (Currency cur in _model.Currencys)
            {
                KeyValuePair<string, Currency> curs = new KeyValuePair<string, Currency>(_model.getCurrencyName(cur), cur);
            
                if (!Currencys.Contains(curs))
                {
                    Currencys.Add(curs);
                    changed = true;
                }
            }
            // Sorting replaces Currencys with a new collection, so anything still holding the
            // earlier reference does not see the added entries.
            if(changed)
                Currencys = sort(Currencys);
        }

        /// <summary>
        /// 根据当前价格数据选择的货币查找在当前对象的货币集合里的下标
        /// </summary>
        internal int FindCurrentCurrencyIndex()
        {
            int i = 0;
            foreach (KeyValuePair<string, Currency> item in Currencys)
            {
                if (item.Value == CurrentCurrency)
                {
                    return i;
                }
                i++;
            }
            
            // Falls back to 0, the first entry, when the current currency is not listed, and also
            // when the list is empty.
            return 0;
        }


        /// <summary>
        /// Copies the entries into an array, sorts them by name and returns a fresh collection,
        /// leaving the argument unchanged. This comparer calls CompareTo on each key directly, so
        /// every name must be non-null.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, Currency>> sort(ObservableCollection<KeyValuePair<string, Currency>>  Currencys)
        {
            KeyValuePair<string,Currency>[] arr = new KeyValuePair<string,Currency>[Currencys.Count];
            Currencys.CopyTo(arr, 0);
            Array.Sort(arr, delegate(KeyValuePair<string, Currency> one, KeyValuePair<string, Currency> two)
            {
                return one.Key.CompareTo(two.Key);
            });

            ObservableCollection<KeyValuePair<string, Currency>> rt = new ObservableCollection<KeyValuePair<string, Currency>>();

            foreach (KeyValuePair<string, Currency> p in arr)
            {
                rt.Add(p);
            }
            return rt;
        }


        public ObservableCollection<KeyValuePair<string, Unit>> Units { get; set; }
        private void AddUnits()
        {
            Units.Add(new KeyValuePair<string, Unit>("Gram", Unit.Gram));
            Units.Add(new KeyValuePair<string, Unit>("Kilogram", Unit.Kilogram));
            Units.Add(new KeyValuePair<string, Unit>("Ounce", Unit.Ounce));
            Units.Add(new KeyValuePair<string, Unit>("OunceTroy", Unit.OunceTroy));
        }


        public PriceCache Model
        {
            get 
            { 
                return _model;            
            }
        }

        public event PriceCache.LoadDone LoadDone;
        
        /// <summary>
        /// Static, so every MainViewModel shares it. Once it is true, later matching price updates
        /// no longer rerun the load-done path.
        /// </summary>
        public static bool Loaded = false;
        

        public event PriceCache.LoadDone UpdateDone;

        // Property PriceData
        public GoldPriceModel PriceData
        {
            get
            {
                return (GoldPriceModel)GetValue(PriceDataProperty);
            }
            set
            {
                SetValue(PriceDataProperty, value);
                // MyPrice is recomputed only when this CLR setter runs; setting PriceDataProperty
                // directly through SetValue skips the recalculation.
                MyPrice = CalculateGoldPrice();

            }
        }
        // Backing DependencyProperty for PriceData Property
        public static readonly DependencyProperty PriceDataProperty =
                DependencyProperty.Register("PriceData", typeof(GoldPriceModel), typeof(MainViewModel), new PropertyMetadata(null));


        //Property Calculator
        public CalculatorViewModel Calculator
        {
            get
            {
                return (CalculatorViewModel)GetValue(CalculatorProperty);
            }
            set
            {
                SetValue(CalculatorProperty, value);
            }
        }
        public static readonly DependencyProperty CalculatorProperty =
          DependencyProperty.Register("Calculator", typeof(CalculatorViewModel), typeof(MainViewModel), new PropertyMetadata(null));



        // Property MyPrice
        public float MyPrice
        {
            get
            {
                return (float)GetValue(MyPriceProperty);
            }
            set
            {
                SetValue(MyPriceProperty, value);
            }
        }
        // Backing DependencyProperty for MyPrice Property
        public static readonly DependencyProperty MyPriceProperty =
                DependencyProperty.Register("MyPrice", typeof(float), typeof(MainViewModel), new PropertyMetadata((float)0.0));


        // Property Currency
        public Currency CurrentCurrency 
        {
            get 
            {
                return (Currency)GetValue(CurrentCurrencyProperty);
            }
            set
            {
                SetValue(CurrentCurrencyProperty, value);
                // Each currency change is saved and triggers a price request for the new currency.
                // MyPrice is recomputed later, when the matching update sets PriceData.
                _settings.CurrencySetting = value;
                _model.GetPriceData(this.CurrentCurrency);

            }
        }
        // Backing DependencyProperty for Currency Property
        public static readonly DependencyProperty CurrentCurrencyProperty =
                DependencyProperty.Register("CurrentCurrency", 
                    typeof(Currency), 
                    typeof(MainViewModel), 
                    new PropertyMetadata(GoldPriceWebService.Currency.USD)
                    );


        // Property CurrentCurrencySymbol
        public string CurrentCurrencySymbol
        {
            get
            {
                return (string)GetValue(CurrentCurrencySymbolProperty);
            }
            set
            {
                SetValue(CurrentCurrencySymbolProperty, value);
            }
        }
        // Backing DependencyProperty for CurrentCurrencySymbol Property
        public static readonly DependencyProperty CurrentCurrencySymbolProperty =
                DependencyProperty.Register("CurrentCurrencySymbol", typeof(string), typeof(MainViewModel), new PropertyMetadata("$"));


        // Property Weight
        public int Weight
        {
            get
            {
                return (int)GetValue(WeightProperty);
            }
            set
            {
                // Setting Weight neither saves it nor recomputes MyPrice; NewWeight does both.
                SetValue(WeightProperty, value);
                
            }
        }
        // Backing DependencyProperty for Weight Property
        public static readonly DependencyProperty WeightProperty =
                DependencyProperty.Register("Weight", typeof(int), typeof(MainViewModel), new PropertyMetadata(0));



        // Property CurrentUnit
        public Unit CurrentUnit
        {
            get
            {
                return (Unit)GetValue(CurrentUnitProperty);
            }
            set
            {
                SetValue(CurrentUnitProperty, value);
                // The price per troy ounce does not depend on the unit, so MyPrice can be
                // recomputed at once from the current PriceData.
                _settings.UnitSetting = value;
                MyPrice = CalculateGoldPrice();

            }
        }
        // Backing DependencyProperty for Unit Property
        public static readonly DependencyProperty CurrentUnitProperty =
                DependencyProperty.Register("CurrentUnit", typeof(Unit), typeof(MainViewModel), new PropertyMetadata(Unit.Gram));


        public MainViewModel(GoldPriceWebServiceClient serviceClient)
        {
            _model = new PriceCache(serviceClient);
            Currencys = new ObservableCollection<KeyValuePair<string, Currency>>();           
            _settings = new AppSettings();    
            // This must run after _model and _settings exist, because the CurrentCurrency setter
            // writes to settings and asks the cache for prices.
            loadSettings();
            _model.PriceLoadDone += new PriceCache.LoadDone(_model_PriceLoadDone);
            _model.PriceDataUpdated += new PriceCache.NewPriceData(_model_PriceDataUpdated);


            // When saved price data exists, it is shown at once and the load-done path runs
            // immediately instead of waiting for an update. The PriceData setter computes MyPrice
            // from the weight and unit already loaded.
            if (_settings.Data != null)
            {
                PriceData = new GoldPriceModel() { Data = _settings.Data };
                _model.Cache = _settings.Cache;

                // This runs before Units is created, so a calculator created inside it gets Curs
                // and is loaded before its Units are assigned.
                _model_PriceLoadDone();
                AddCurrencys();
            }

            // Prices are requested even when saved data was restored.
            _model.GetPriceData(this.CurrentCurrency);

            Units = new ObservableCollection<KeyValuePair<string,Unit>>();
            AddUnits();

            // Creates the calculator only if the restored-data path has not already done so.
            if (Calculator == null)
                Calculator = new CalculatorViewModel(_model);
            Calculator.Units = Units;

        }

        /// <summary>
        /// Refreshes the currency list, hands it to the calculator, loads the calculator, sets
        /// Loaded and raises LoadDone. It runs from the constructor when saved data exists, or from
        /// the first matching update otherwise.
        /// </summary>
        private void _model_PriceLoadDone()
        {
            CheckAvaibleCurrencys();
            if (Calculator == null)
                Calculator = new CalculatorViewModel(_model);
            
            Calculator.Curs = Currencys;
            Calculator.Load();
            Loaded = true;
            if (LoadDone != null)
                LoadDone();
        }

        private void _model_PriceDataUpdated(GoldPriceModel gpvm)
        {
            // Dropping updates for other currencies stops a late reply for an earlier selection
            // from overwriting the displayed price.
            if(CurrentCurrency== gpvm.Currency)
            {
                PriceData = gpvm;
                CurrentCurrencySymbol = PriceData.CurrnecySymbol;
                CheckAvaibleCurrencys();

                if (UpdateDone != null)
                    UpdateDone();

                if(Loaded == false)   //第一次updata的时候把新获得的价格信息加载到窗口上
                {
                    _model_PriceLoadDone();
                }
            }
        }


        private void loadSettings()
        {
            Weight = _settings.WeightSetting;
            CurrentCurrency = _settings.CurrencySetting;           
            CurrentUnit = _settings.UnitSetting;
        }

        /// <summary>
        /// Returns 0 until PriceData exists. Weight is counted in the current unit. Example:
        /// PriceOz 1800, Unit.Gram and Weight 1000 give 1800 / 31.1034768 * 1000, about 57871.
        /// </summary>
        private float CalculateGoldPrice()
        {
            if (PriceData != null)
            {
                double unit = 1;
                double aunit = PriceData.PriceOz;
                // For example, Gram gives 311034768000 / 10^10 = 31.1034768 units per troy ounce,
                // so the ounce price divided by it is the price per gram.
                double unitConvert = ((long)CurrentUnit) / 10000000000.0;
                double rt = (aunit / unitConvert * Weight) * unit;
                return (float)rt;
            }
            return 0;
        }
        #endregion

        // Change Unit，
        #region Change Unit

        public Unit currentUnit()
        {
            return CurrentUnit;
        }

        /// <summary>
        /// Goes through the CurrentUnit setter, so the new unit is saved and MyPrice is recomputed.
        /// </summary>
        public void changeUnit(Unit value)
        {
            CurrentUnit = value;
        }
        #endregion

        //Change Currency
        #region Change Currency

        public Currency CurrenctCurrency()
        {
            return CurrentCurrency;
        }

        /// <summary>
        /// Goes through the CurrentCurrency setter, so the currency is saved and prices for it are
        /// requested.
        /// </summary>
        public void ChangeCurrency(Currency value)
        {

            CurrentCurrency = value;

        }

        #endregion

        #region Others
        /// <summary>
        /// This method and the ones below it store or read, in the cache, which object the next
        /// unit or currency selector page acts on: the calculator or this view model.
        /// </summary>
        internal IUnitSelectSupport CurrentUnitSelect()
        {
            return _model.CurrentUnitSelect;
        }

        internal ICurrencySelectSupport CurrentCurrencySelect()
        {
            return _model.CurrentCurrencySelect;
        }

        internal  void CalculatorUnitSelect()
        {
            _model.CurrentUnitSelect = Calculator;
        }

        internal  void SettingUnitSelect()
        {
            _model.CurrentUnitSelect = this;
        }

        internal void CalculatorCurrencySelect()
        {
            _model.CurrentCurrencySelect = Calculator;
        }

        internal void SettingCurrencySelect()
        {
            _model.CurrentCurrencySelect = this;
        }

        internal void OpenBrowser(string url)
        {
            WebBrowserTask webtask = new WebBrowserTask();
            webtask.URL = url;
            webtask.Show();

        }

        /// <summary>
        /// Call this after changing Weight, to save it and refresh MyPrice.
        /// </summary>
        internal void NewWeight()
        {
            _settings.WeightSetting = Weight;
            MyPrice = CalculateGoldPrice();
        }

        internal void UpdataPrice()
        {
            _model.UpdateAllPrices();
        }

        /// <summary>
        /// Writes the current price data and cache to settings so a later construction can restore
        /// them. The saved Data is left unchanged while PriceData is null.
        /// </summary>
        internal void SavePriceData()
        {
            if (PriceData != null)
                _settings.Data = PriceData.Data;
            _settings.Cache = _model.Cache;
        }
        #endregion
    }
}
