/*
 * Backs a currency picker. It lists the currencies the price cache has data for as
 * name-to-currency pairs sorted by display name, and reports a pick to the parent
 * ICurrencySelectSupport. CurrencyIndex is a dependency property, so the page can bind its
 * selection to it; FindIndex sets it from the parent's current currency, and ChangeCurrency sets
 * it after a pick. CheckAvaibleCurrencys adds currencies whose prices arrived after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GoldMind.GoldPriceWebService;
using GoldMind.Model;
using System.Collections.ObjectModel;
using System.Windows;

namespace GoldMind.ViewModels
{
    public class CurrencySelectorViewModel : DependencyObject
    {

        public ObservableCollection<KeyValuePair<string, Currency>> Currencys
        {
            get;
            set;
        }

        private PriceCache _model;
        private ICurrencySelectSupport _parent;

        /// <summary>
        /// Default -1 means no selection until FindIndex or ChangeCurrency sets the index.
        /// </summary>
        public static readonly DependencyProperty CurrencyIndexProperty =
    DependencyProperty.Register("CurrencyIndex", typeof(int), typeof(CurrencySelectorViewModel), new PropertyMetadata(-1));

        public int CurrencyIndex
        {
            get { return (int)GetValue(CurrencyIndexProperty); }
            set { SetValue(CurrencyIndexProperty, value); }

        }


        public CurrencySelectorViewModel(ICurrencySelectSupport parent, PriceCache model)
        {
            _model = model;
            Currencys = new ObservableCollection<KeyValuePair<string, Currency>>();
            AddCurrencys();
            _parent = parent;
        }

        /// <summary>
        /// Names come from the cache, so each currency in _model.Currencys must already have a
        /// model. The list is sorted by name before it is added, so the collection fills in display
        /// order.
        /// </summary>
        private void AddCurrencys()
        {
            List<KeyValuePair<string, Currency>> tmp = new List<KeyValuePair<string,Currency>>();

            foreach (var c in _model.Currencys)
            {
                tmp.Add( new KeyValuePair<string, Currency>(_model.getCurrencyName(c), c));
            }

            tmp.Sort(delegate(KeyValuePair<string, Currency> one, KeyValuePair<string, Currency> two) { return one.Key.CompareTo(two.Key); });

            foreach (var v in tmp)
            {
                Currencys.Add(v);
            }

           
             
             
        }

        internal void ChangeCurrency(object p)
        {
            KeyValuePair<string, Currency> tmp = (KeyValuePair<string, Currency>)p;
            _parent.ChangeCurrency(tmp.Value);
            // Found by pair equality, which matches both the name and the currency.
            CurrencyIndex = Currencys.IndexOf(tmp);
        }

        /// <summary>
        /// Linear scan; if the parent's currency is not listed, CurrencyIndex keeps its previous
        /// value.
        /// </summary>
        internal void FindIndex()
        {
            int i = 0;

            foreach (KeyValuePair<string, Currency> v in Currencys)
            {
                if (v.Value == _parent.CurrenctCurrency())
                {
                    CurrencyIndex = i;
                    return;
                }
                i++;
            }

        }

        /// <summary>
        /// Contains compares whole pairs, so a currency is added only when its name-and-currency
        /// pair is missing.
        /// </summary>
        internal void CheckAvaibleCurrencys()
        {
            bool Dirty = false;
            
            foreach (var c in _model.Currencys)
            {
                KeyValuePair<string, Currency> tmp = new KeyValuePair<string, Currency>(_model.getCurrencyName(c), c);
                
                if (!Currencys.Contains(tmp))
                {
                    Currencys.Add(tmp);
                    Dirty = true;
                }
            }

            if(Dirty)
                sort(Currencys);
        }

        /// <summary>
        /// ObservableCollection has no sort, so the items are copied out, sorted by name and added
        /// back; Clear and Add raise change events that the bound list follows.
        /// </summary>
        private void sort(ObservableCollection<KeyValuePair<string, Currency>> Currencys)
        {
            KeyValuePair<string, Currency>[] arr = new KeyValuePair<string,Currency>[Currencys.Count];
            Currencys.CopyTo(arr, 0);

            Array.Sort(arr, delegate(KeyValuePair<string, Currency> one, KeyValuePair<string, Currency> two) { return one.Key.CompareTo(two.Key); });

            Currencys.Clear();

            foreach (KeyValuePair<string, Currency> v in arr)
            {
                Currencys.Add(v);
            }
        }


      
    }
}
