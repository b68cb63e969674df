/*
 * Keeps the latest gold price model for each supported currency, filled by asynchronous web
 * service calls. The constructor hooks the service's completion event and requests every currency
 * at once. Each reply lands in _cache at the slot given by its currency's integer value and is
 * pushed to PriceDataUpdated subscribers. PriceLoadDone is raised when the number of currencies
 * that have replied reaches the number requested. GetPriceData and UpdateAllPrices start further
 * requests, and their replies refresh the cached models through the same handler.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GoldMind.GoldPriceWebService;
using GoldMind.ViewModels;

namespace GoldMind.Model
{
    public class PriceCache
    {
        private GoldPriceWebServiceClient _serviceClient;

        //all supported currencies
        private Currency[] _currencys = { 
                                              Currency.AUD, Currency.BRL, 
                                              Currency.CAD, Currency.CHF, Currency.CNY, 
                                              Currency.EURO, Currency.GBP, Currency.HKD,
                                              Currency.INR,  Currency.JPY,  Currency.MXN,
                                              Currency.RUB, Currency.USD,  Currency.ZAR
                                        };

        /// <summary>
        /// Subscribers receive the cached model that was just added or refreshed.
        /// </summary>
        public delegate void NewPriceData(GoldPriceModel gpvm);

        private NewPriceData _priceDataUpdated;


        //Each currency can be set globaly for calculation and viewing
        public IUnitSelectSupport CurrentUnitSelect { get; set; }

        public ICurrencySelectSupport CurrentCurrencySelect { get; set; }

        public delegate void LoadDone();

        private LoadDone _loadDone;

        /// <summary>
        /// Currencies that have replied at least once, kept sorted by enum value; its count decides
        /// when PriceLoadDone is raised.
        /// </summary>
        private List<Currency> currencys;

        /// <summary>
        /// Returns the live list, not a copy, so callers see later additions.
        /// </summary>
        public List<Currency> Currencys { get { return currencys; } }
        

        /// <summary>
        /// One slot per supported currency, indexed by the currency's integer value; an empty slot
        /// means no reply has arrived yet.
        /// </summary>
        private GoldPriceModel[] _cache;

        /// <summary>
        /// Assigning null resets the cache to 14 empty slots instead of storing null, so the
        /// indexing below never meets a null array.
        /// </summary>
        internal GoldPriceModel[] Cache
        {
            get { return _cache; }
            set
            {
                if (value == null)
                    _cache = new GoldPriceModel[14];
                else
                    _cache = value;
            }
        }

        /// <summary>
        /// These accessors update the delegate without a lock. The current list is read, a combined
        /// one is built, and CompareExchange stores it only if the field still holds what was read;
        /// otherwise the loop retries with the newer value, so no concurrent subscription is lost.
        /// </summary>
        public event NewPriceData PriceDataUpdated
        {
            add
            {
                NewPriceData tmphandler = _priceDataUpdated;
                NewPriceData newhandler;
                do
                {
                    newhandler = tmphandler;
                    NewPriceData handlerupdate = (NewPriceData)Delegate.Combine(newhandler, value);
                    tmphandler = Interlocked.CompareExchange<NewPriceData>(ref _priceDataUpdated, handlerupdate, newhandler);
                }
                while (tmphandler != newhandler);
            }
            // Removal uses the same retry loop, with Delegate.Remove.
            remove
            {
                NewPriceData tmphandler = _priceDataUpdated;
                NewPriceData newhandler;
                do
                {
                    newhandler = tmphandler;
                    NewPriceData handlerupdate = (NewPriceData)Delegate.Remove(newhandler, value);
                    tmphandler = Interlocked.CompareExchange<NewPriceData>(ref _priceDataUpdated, handlerupdate, newhandler);
                }
                while (tmphandler != newhandler);
            }
        }

        /// <summary>
        /// Same lock-free accessors for the load-done event.
        /// </summary>
        public event LoadDone PriceLoadDone
        {
            add
            {
                LoadDone tmphandler = _loadDone;
                LoadDone newhandler;
                do
                {
                    newhandler = tmphandler;
                    LoadDone handlerupdate = (LoadDone)Delegate.Combine(newhandler, value);
                    tmphandler = Interlocked.CompareExchange<LoadDone>(ref _loadDone, handlerupdate, newhandler);
                }
                while (tmphandler != newhandler);
            }
            remove
            {
                LoadDone tmphandler = _loadDone;
                LoadDone newhandler;
                do
                {
                    newhandler = tmphandler;
                    LoadDone handlerupdate = (LoadDone)Delegate.Remove(newhandler, value);
                    tmphandler = Interlocked.CompareExchange<LoadDone>(ref _loadDone, handlerupdate, newhandler);
                }
                while (tmphandler != newhandler);
            }
        }

        //create a new pricecashe
        public PriceCache(GoldPriceWebServiceClient serviceClient)
        {
            // The completion handler is attached before any request starts, so no reply can arrive
            // unhandled.
            _serviceClient = serviceClient;
            _serviceClient.GetGoldPriceCompleted += new EventHandler<GetGoldPriceCompletedEventArgs>(_serviceClient_GetGoldPriceCompleted);
            // 14 slots, one per entry of _currencys.
            _cache = new GoldPriceModel[14];
            currencys = new List<Currency>();
            getAllData();//load all data


        }

        //start async calls to all currencys
        private void getAllData()
        {
            // Requests are not awaited; each reply is handled on its own by
            // _serviceClient_GetGoldPriceCompleted.
            foreach (var c in _currencys)
            {
                _serviceClient.GetGoldPriceAsync(c);
            }

        }

        //add data to cache
        void _serviceClient_GetGoldPriceCompleted(object sender, GetGoldPriceCompletedEventArgs e)
        {
            // A failed call has no Result; the currency stays as it was, and a load that never
            // completes ends in the page's time-out.
            if (e.Error != null)
                return;

            // A repeat reply refreshes the existing model in place, so views bound to it keep
            // their reference; a reply for a currency that Currencys does not hold yet, as after
            // a restored cache, counts as its first.
            if (_cache[(int)e.Result.Currency] != null && currencys.Contains(e.Result.Currency))
            {
                _cache[(int)e.Result.Currency].Data = e.Result;
            }
            else
            {
                _cache[(int)e.Result.Currency] = new GoldPriceModel { Data = e.Result };  //add the new result to the cache
                // Sorted after each add, so Currencys stays in enum order.
                currencys.Add(e.Result.Currency);
                currencys.Sort();
                // With 14 currencies, the 14th first reply raises the load-done event; later
                // replies for currencies already held take the branch above and do not raise it.
                if (currencys.Count == _currencys.Length)
                    if(_loadDone != null)
                        _loadDone();

            }



            // Subscribers are told on every successful reply, whether it is a currency's first or
            // a repeat.
            if (_priceDataUpdated != null)
                _priceDataUpdated(_cache[(int)e.Result.Currency]);
        }

        /// <summary>
        /// Requests a fresh price and, when a model is already cached, hands it to subscribers at
        /// once; the reply later raises PriceDataUpdated again with the refreshed data.
        /// </summary>
        internal void GetPriceData(Currency CurrentCurrency)
        {
            _serviceClient.GetGoldPriceAsync(CurrentCurrency);
            if (_cache != null)
                if (_cache[(int)CurrentCurrency] != null)
                {
                    if (_priceDataUpdated != null)
                        _priceDataUpdated(_cache[(int)CurrentCurrency]);
                    return;
                }

        }

        /// <summary>
        /// Precondition: the currency must already have a cached model.
        /// </summary>
        public string getCurrencyName(Currency cur)
        {

            return _cache[(int)cur].CurrencyName;
        }

        /// <summary>
        /// Unlike getCurrencyName, an empty slot here is reported with KeyNotFoundException.
        /// </summary>
        internal GoldPriceModel GetPriceDataFromCache(Currency Currency)
        {
            if (_cache[(int)Currency] != null)
                return _cache[(int)Currency];

            throw new System.Collections.Generic.KeyNotFoundException("No data for that currency");
        }

        /// <summary>
        /// Replies for currencies already held update their models in place rather than adding new
        /// entries.
        /// </summary>
        internal void UpdateAllPrices()
        {
            getAllData();
        }
    }



}
