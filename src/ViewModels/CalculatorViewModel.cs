/*
 * View model for the gold value calculator that keeps weight, unit, carat and currency as
 * dependency properties. The setters of all four recompute Value from the per-ounce price that the
 * PriceCache holds for the chosen currency. Carats gets seven fixed entries in the constructor,
 * while Currencys starts empty and is filled from the cache's currency list by Load, which also
 * runs a first calculation. Selector pages read and change the unit and currency through accessor
 * methods that go through the same setters, and ChangeCarat maps a number from 0 to 6 onto a
 * carat.
 */
namespace GoldMind.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;

    using GoldMind.Model;
    using GoldMind.GoldPriceWebService;
    using System.Linq;

    public class CalculatorViewModel : DependencyObject, IUnitSelectSupport, ICurrencySelectSupport,
                                        INotifyPropertyChanged
    {
        /// <summary>
        /// This may be null; CalculateGoldPrice then sets Value to -1 instead of computing.
        /// </summary>
        private PriceCache _model;

        public static readonly DependencyProperty WeightProperty =
            DependencyProperty.Register("Weight", typeof (int), typeof (CalculatorViewModel),
                                        new PropertyMetadata(1));

        public static readonly DependencyProperty CurrecnyProperty =
            DependencyProperty.Register("Currecny1", typeof (Currency), typeof (CalculatorViewModel),
                                        new PropertyMetadata(Currency.EURO));

        public static readonly DependencyProperty UnitProperty =
            DependencyProperty.Register("Unit", typeof (Unit), typeof (CalculatorViewModel),
                                        new PropertyMetadata(Unit.Gram));

        public static readonly DependencyProperty CaratProperty =
            DependencyProperty.Register("Carat", typeof (GoldMind.Enum.Carat), typeof (CalculatorViewModel),
                                        new PropertyMetadata(GoldMind.Enum.Carat.K9));

        /// <summary>
        /// Value keeps the default of -2 until the first calculation. It becomes -1 when there is
        /// no model, and a failed price lookup yields 0 as long as the unit value is not zero.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof (float), typeof (CalculatorViewModel),
                                        new PropertyMetadata(-2f));

        public ObservableCollection<KeyValuePair<string, GoldMind.Enum.Carat>> Carats { get; set; }

        /// <summary>
        /// Order matters: position 0 is K9 and position 6 is K24, the same positions that
        /// ChangeCarat maps from.
        /// </summary>
        private void AddCarat()
        {
            Carats.Add(new KeyValuePair<string, GoldMind.Enum.Carat>("K9", GoldMind.Enum.Carat.K9));
            Carats.Add(new KeyValuePair<string, GoldMind.Enum.Carat>("K10", GoldMind.Enum.Carat.K10));
            Carats.Add(new KeyValuePair<string, GoldMind.Enum.Carat>("K12", GoldMind.Enum.Carat.K12));
            Carats.Add(new KeyValuePair<string, GoldMind.Enum.Carat>("K14", GoldMind.Enum.Carat.K14));
            Carats.Add(new KeyValuePair<string, GoldMind.Enum.Carat>("K18", GoldMind.Enum.Carat.K18));
            Carats.Add(new KeyValuePair<string, GoldMind.Enum.Carat>("K22", GoldMind.Enum.Carat.K22));
            Carats.Add(new KeyValuePair<string, GoldMind.Enum.Carat>("K24", GoldMind.Enum.Carat.K24));
        }

        public CalculatorViewModel(PriceCache model)
        {
            this._model = model;
            Carats = new ObservableCollection<KeyValuePair<string, GoldMind.Enum.Carat>>();
            // Currencys starts empty; Load, through CheckAvaibleCurrencys, fills it from the
            // model.
            Currencys = new ObservableCollection<KeyValuePair<string, Currency>>();
            AddCarat();
        }

        public int Weight
        {
            get { return (int) GetValue(WeightProperty); }
            set
            {
                SetValue(WeightProperty, value);
                CalculateGoldPrice();
            }
        }

        public ObservableCollection<KeyValuePair<string, Currency>> Currencys { get; set; }

        private void AddCurrencys()
        {
            var myList = new List<KeyValuePair<string, Currency>>();
            foreach(var item in _model.Currencys){
                myList.Add(new KeyValuePair<string, Currency>(_model.getCurrencyName(item), item));
            }
            // The comparator orders pairs by currency name, puts null or empty names before all
            // named ones and treats them as equal to each other. For example, names "", "B", "A"
            // end up as "", "A", "B".
            myList.Sort((one,two) => ( !String.IsNullOrEmpty(one.Key) || !String.IsNullOrEmpty(two.Key)) 
                                            ? (!String.IsNullOrEmpty(one.Key) 
                                                ? (!String.IsNullOrEmpty(two.Key) 
                                                    ? one.Key.CompareTo(two.Key) 
                                                    : 1) 
                                                : -1) 
                                            : 0);
                
            foreach (var item in myList)
            {
                Currencys.Add(item);
            }
        }

        /// <summary>
        /// Adds each currency the model reports that is not yet listed. KeyValuePair equality
        /// compares both name and currency, so the same currency under a different name is added
        /// again. The list is re-sorted only when something was added.
        /// </summary>
        internal void CheckAvaibleCurrencys()
        {
              var flag = false;
              foreach (var item in _model.Currencys)
              {
                var currency = new KeyValuePair<string, Currency>(_model.getCurrencyName(item), item);
                if(!Currencys.Contains(currency)){
                    Currencys.Add(currency);
                    flag = true;
                }
              }
              if(flag){
                  sort(Currencys);
              }
        }

        /// <summary>
        /// Returns the position of the first entry whose currency matches the current one. It
        /// returns 0 when nothing matches or the list is empty, which cannot be told apart from a
        /// match at position 0.
        /// </summary>
        internal int FindCurrentCurrencyIndex()
        {
            var i = 0;
            foreach(var item in Currencys){
                if(item.Value == this.Currency){
                    return i;
                }
                ++i;
            }
            return 0;
        }

        /// <summary>
        /// Sorts by name into a new collection and assigns that to the Currencys property instead
        /// of reordering in place, so a holder of the previous collection keeps the old order. The
        /// parameter hides the property of the same name.
        /// </summary>
        private void sort(ObservableCollection<KeyValuePair<string, Currency>> Currencys)
        {
            KeyValuePair<string,Currency>[] myList = new KeyValuePair<string,Currency>[Currencys.Count];
            Currencys.CopyTo(myList, 0);
            Array.Sort(myList, (one,two) => (one.Key.CompareTo(two.Key)));
            ObservableCollection<KeyValuePair<string, Currency>> oc = new ObservableCollection<KeyValuePair<string, Currency>>();
            foreach (var item in myList)
            {
                oc.Add(item);
            }
            this.Currencys = oc;
        }

        public ObservableCollection<KeyValuePair<string, Unit>> Units { get; set; }

        public ObservableCollection<KeyValuePair<string, GoldMind.GoldPriceWebService.Currency>> Curs { get; set; }



        /// <summary>
        /// This is the only property that raises PropertyChanged, after the new value is stored and
        /// Value recomputed.
        /// </summary>
        public Currency Currency
        {
            get { return (Currency) GetValue(CurrecnyProperty); }
            set
            {
                SetValue(CurrecnyProperty, value);
                CalculateGoldPrice();
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Currency"));
                }
            }
        }

        public Unit Unit
        {
            get { return (Unit) GetValue(UnitProperty); }
            set
            {
                SetValue(UnitProperty, value);
                CalculateGoldPrice();
            }
        }

        public GoldMind.Enum.Carat Carat
        {
            get { return (GoldMind.Enum.Carat) GetValue(CaratProperty); }
            set
            {
                this.SetValue(CaratProperty, value);
                CalculateGoldPrice();
            }
        }

        public float Value
        {
            get { return (float)GetValue(ValueProperty); }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        private void CalculateGoldPrice()
        {
            if (_model != null)
            {
                double priceAvgMarket = 0;
                // Any exception from the cache lookup counts as a price of 0.
                try
                {
                    priceAvgMarket = _model.GetPriceDataFromCache(Currency).PriceOz;
                }catch(Exception)
                {
                    priceAvgMarket = 0;
                }

                // The result is PriceOz / (Unit value / 10^10) × Weight × (Carat value / 1000).
                // For example, PriceOz 1000, a Unit value of 5000000000 (0.5), Weight 3 and a
                // Carat value of 500 (0.5) give 1000 / 0.5 × 3 × 0.5 = 3000.
                var gramsCarat = ((double) Carat)/1000;
                // The enum is cast to long and divided by a double, so the division is done in
                // floating point and nothing is truncated.
                var unitInGrams = ((long) Unit)/(double) 10000000000;
                var price = (priceAvgMarket/unitInGrams)*Weight*gramsCarat;
                Value = (float) price;
            }
            else
            {
                this.Value = -1;
            }
        }

        /// <summary>
        /// These accessors go through the properties, so changing the unit or currency this way
        /// also recomputes Value.
        /// </summary>
        public Unit currentUnit()
        {
            return this.Unit;
        }

        public void changeUnit(Unit value)
        {
            this.Unit = value;
        }

        public Currency CurrenctCurrency()
        {
            return this.Currency;
        }

        public void ChangeCurrency(Currency value)
        {
            this.Currency = value;
        }

        internal void ChangeCarat(double p)
        {
            // Math.Round rounds halves to even here, so 2.5 gives 2 (K12) and 3.5 gives 4 (K18).
            // Results outside 1 to 6, including 0 and negatives, fall through to K9.
            var car = (int) Math.Round(p, 0);
            if (car == 6)
            {
                this.Carat = GoldMind.Enum.Carat.K24;
            }
            else if (car == 5)
            {
                this.Carat = GoldMind.Enum.Carat.K22;
            }
            else if (car == 4)
            {
                this.Carat = GoldMind.Enum.Carat.K18;
            }
            else if (car == 3)
            {
                this.Carat = GoldMind.Enum.Carat.K14;
            }
            else if (car == 2)
            {
                this.Carat = GoldMind.Enum.Carat.K12;
            }
            else if (car == 1)
            {
                this.Carat = GoldMind.Enum.Carat.K10;
            }
            else
            {
                this.Carat = GoldMind.Enum.Carat.K9;
            }
        }

        /// <summary>
        /// Forces a recalculation without changing any input.
        /// </summary>
        internal void NewWeight()
        {
            CalculateGoldPrice();
        }

        /// <summary>
        /// Value is recomputed first, then currencies from the model are merged into Currencys.
        /// </summary>
        internal void Load()
        {
            CalculateGoldPrice();
            CheckAvaibleCurrencys();
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
