/*
 * Dependency-object wrapper that exposes each field of a GoldPriceData record from the gold price
 * web service as a bindable dependency property. Assigning Data copies every field into these
 * properties in one pass. Two fields are converted on the way: the gold change percentage is
 * divided by 100, and the update time is turned into local time. The properties can also be set
 * one at a time, in which case they no longer match what Data returns.
 */
namespace GoldMind.ViewModels
{
    using System;
    using System.Windows;

    using GoldMind.GoldPriceWebService;

    public class GoldPriceModel : DependencyObject
    {

        public GoldPriceModel()
        {}

        /// <summary>
        /// Holds the last non-null record. It is written after all properties are copied, so Data
        /// and the properties agree once the setter returns.
        /// </summary>
        private GoldPriceData data;
        public GoldPriceData Data
        {
            get { return data; }
            set
            {
                // A null assignment is ignored, leaving data and every property at their previous
                // values.
                if (value != null)
                {
                    Currency = value.Currency;
                    CurrencyName = value.CurrencyName;
                    CurrnecySymbol = value.CurrencySymbol;
                    ExchangeRateChange = value.ExchangeRateChange;
                    ExchangeRateChangeProcent = value.ExchangeRateChangeProcent;
                    ExchangeRateCurrent = value.ExchangeRateCurrent;
                    ExchangeRateLastClose = value.ExchangeRateLastClose;
                    PriceChange = value.GoldPriceChange;
                    // Stored as a fraction rather than a percentage: a change of 1.5 becomes
                    // 0.015.
                    PriceProcent = value.GoldPriceChangeProcent / 100f;
                    PriceGram = value.GoldPriceGram;
                    PriceOz = value.GoldPriceOzCurrent;
                    PriceOzLastClose = value.GoldPriceOzLastClose;
                    // ToLocalTime treats a value of Unspecified kind as UTC, so LastUpdate is in
                    // the device's time zone while Data.LastUpdate keeps the value as received.
                    LastUpdate = value.LastUpdate.ToLocalTime();
                    data = value;
                }
            }
        }

        /// <summary>
        /// USD is the value until a record is copied in.
        /// </summary>
        public static readonly DependencyProperty CurrencyProperty =
             DependencyProperty.Register("Currency", typeof(Currency), typeof(GoldPriceModel),
                                        new PropertyMetadata(GoldMind.GoldPriceWebService.Currency.USD));

        public Currency Currency
        {
            get { return (Currency)GetValue(CurrencyProperty); }
            set
            {
                SetValue(CurrencyProperty, value);
            }
        }

        public static readonly DependencyProperty CurrencyNameProperty =
             DependencyProperty.Register("CurrencyName", typeof(string), typeof(GoldPriceModel),
                                        new PropertyMetadata(""));

        public string CurrencyName
        {
            get { return (string)GetValue(CurrencyNameProperty); }
            set
            {
                SetValue(CurrencyNameProperty, value);
            }
        }

        public static readonly DependencyProperty CurrnecySymbolProperty =
             DependencyProperty.Register("CurrnecySymbol", typeof(string), typeof(GoldPriceModel),
                                        new PropertyMetadata(""));

        public string CurrnecySymbol
        {
            get { return (string)GetValue(CurrnecySymbolProperty); }
            set
            {
                SetValue(CurrnecySymbolProperty, value);
            }
        }

        /// <summary>
        /// Each default is boxed as the registered type, 0.0 for double and 0f for float. The
        /// getters unbox with (double) or (float), and unboxing a value of another numeric type
        /// would throw.
        /// </summary>
        public static readonly DependencyProperty ExchangeRateChangeProperty =
             DependencyProperty.Register("ExchangeRateChange", typeof(double), typeof(GoldPriceModel),
                                        new PropertyMetadata(0.0));

        public double ExchangeRateChange
        {
            get { return (double)GetValue(ExchangeRateChangeProperty); }
            set
            {
                SetValue(ExchangeRateChangeProperty, value);
            }
        }

        public static readonly DependencyProperty ExchangeRateChangeProcentProperty =
             DependencyProperty.Register("ExchangeRateChangeProcent", typeof(double), typeof(GoldPriceModel),
                                        new PropertyMetadata(0.0));

        public double ExchangeRateChangeProcent
        {
            get { return (double)GetValue(ExchangeRateChangeProcentProperty); }
            set
            {
                SetValue(ExchangeRateChangeProcentProperty, value);
            }
        }

        public static readonly DependencyProperty ExchangeRateCurrentProperty =
             DependencyProperty.Register("ExchangeRateCurrent", typeof(double), typeof(GoldPriceModel),
                                        new PropertyMetadata(0.0));

        public double ExchangeRateCurrent
        {
            get { return (double)GetValue(ExchangeRateCurrentProperty); }
            set
            {
                SetValue(ExchangeRateCurrentProperty, value);
            }
        }

        /// <summary>
        /// This is registered as float while the other exchange-rate properties are double; the
        /// getter's cast and the default must follow this registration.
        /// </summary>
        public static readonly DependencyProperty ExchangeRateLastCloseProperty =
             DependencyProperty.Register("ExchangeRateLastClose", typeof(float), typeof(GoldPriceModel),
                                        new PropertyMetadata(0f));

        public float ExchangeRateLastClose
        {
            get { return (float)GetValue(ExchangeRateLastCloseProperty); }
            set
            {
                SetValue(ExchangeRateLastCloseProperty, value);
            }
        }

        public static readonly DependencyProperty PriceChangeProperty =
             DependencyProperty.Register("PriceChange", typeof(float), typeof(GoldPriceModel),
                                        new PropertyMetadata(0f));

        public float PriceChange
        {
            get { return (float)GetValue(PriceChangeProperty); }
            set
            {
                SetValue(PriceChangeProperty, value);
            }
        }

        public static readonly DependencyProperty PriceProcentProperty =
             DependencyProperty.Register("PriceProcent", typeof(float), typeof(GoldPriceModel),
                                        new PropertyMetadata(0f));

        public float PriceProcent
        {
            get { return (float)GetValue(PriceProcentProperty); }
            set
            {
                SetValue(PriceProcentProperty, value);
            }
        }

        /// <summary>
        /// PriceGram and PriceOz start at -1 rather than 0, so they read -1 before any record is
        /// copied.
        /// </summary>
        public static readonly DependencyProperty PriceGramProperty =
             DependencyProperty.Register("PriceGram", typeof(float), typeof(GoldPriceModel),
                                        new PropertyMetadata(-1f));

        public float PriceGram
        {
            get { return (float)GetValue(PriceGramProperty); }
            set
            {
                SetValue(PriceGramProperty, value);
            }
        }

        public static readonly DependencyProperty PriceOzProperty =
             DependencyProperty.Register("PriceOz", typeof(float), typeof(GoldPriceModel),
                                        new PropertyMetadata(-1f));

        public float PriceOz
        {
            get { return (float)GetValue(PriceOzProperty); }
            set
            {
                SetValue(PriceOzProperty, value);
            }
        }

        public static readonly DependencyProperty PriceOzLastCloseProperty =
             DependencyProperty.Register("PriceOzLastClose", typeof(float), typeof(GoldPriceModel),
                                        new PropertyMetadata(0f));

        public float PriceOzLastClose
        {
            get { return (float)GetValue(PriceOzLastCloseProperty); }
            set
            {
                SetValue(PriceOzLastCloseProperty, value);
            }
        }

        /// <summary>
        /// LastUpdate holds DateTime.MinValue until Data is set.
        /// </summary>
        public static readonly DependencyProperty LastUpdateProperty =
             DependencyProperty.Register("LastUpdate", typeof(DateTime), typeof(GoldPriceModel),
                                        new PropertyMetadata(DateTime.MinValue));

        public DateTime LastUpdate
        {
            get { return (DateTime)GetValue(LastUpdateProperty); }
            set
            {
                SetValue(LastUpdateProperty, value);
            }
        }


    }
}
