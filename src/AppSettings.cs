using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using GoldMind.GoldPriceWebService;
using GoldMind.ViewModels;

namespace GoldMind
{
    /// <summary>
    /// Wraps the application's isolated storage settings; every property setter writes through and
    /// saves immediately.
    /// </summary>
    public class AppSettings
    {
        //our isolated storage settings
        #region Settings Methods And IsolatedStorageSetting
        IsolatedStorageSettings isolatedStore;

        //The isolated storage key names of our settings
        const string WeightSettingName = "WeightSetting";

        const string UnitSettingName = "UnitSetting";

        const string CurrencySettingName = "CurrencySetting";

        const string DataSettingName = "DataSetting";

        const string CacheSettingName = "CacheSetting";
        //Default value of our settings.
        const int WeightSettingDefault = 1000;

        const Unit UnitSettingDefault = Unit.Gram;

        const Currency CurrencySettingDefault = Currency.USD;
        const GoldPriceData DataSettingDefault = null;

        const GoldPriceModel[] CacheSettinDeafult = null;
        

        /// <summary>
        /// Constructor that gets the application settings.
        /// </summary>
        public AppSettings()
        {
            // If the store cannot be obtained, isolatedStore stays null and the calls that follow
            // throw or are swallowed by the catch blocks below.
            try
            {
                // Get the settings for this application.
                isolatedStore = IsolatedStorageSettings.ApplicationSettings;
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Update a setting value for our application. If the setting does not
        /// exist, then add the setting.
        /// </summary>
        public bool AddOrUpdateValue(string key, Object value)
        {
            bool valueChanged = false;

            // If the key exists
            try
            {


                // If the value has changed
                if (isolatedStore[key] != value)
                {
                    // Store the new value
                    isolatedStore[key] = value;
                    valueChanged = true;
                }
            }
            // Otherwise create the key.
            catch (KeyNotFoundException)
            {
                isolatedStore.Add(key, value);
                valueChanged = true;

            }

            catch (ArgumentException)
            {
                isolatedStore.Add(key, value);
                valueChanged = true;
            }

            catch (Exception)
            {
            }
            return valueChanged;
        }

        /// <summary>
        /// Get the current value of the setting, or if it is not found, return the 
        /// default value.
        /// </summary>
        public valueType GetValueOrDefault<valueType>(string key, valueType defaultValue)
        {
            // A stored value of another type makes the cast throw InvalidCastException, which is
            // not caught here.
            try
            {
                return (valueType)isolatedStore[key];
            }
            catch (KeyNotFoundException)
            {
                return defaultValue;
            }
            catch (ArgumentException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Save the settings.
        /// </summary>
        public void Save()
        {
            isolatedStore.Save();
        }
        #endregion

        public int WeightSetting
        {
            get
            {
                return GetValueOrDefault<int>(WeightSettingName, WeightSettingDefault);
            }
            set
            {
                AddOrUpdateValue(WeightSettingName, value);
                Save();
            }
        }

        public Unit UnitSetting
        {
            get
            {
                return GetValueOrDefault<Unit>(UnitSettingName, UnitSettingDefault);
            }
            set
            {
                AddOrUpdateValue(UnitSettingName, value);
                Save();
            }
        }

        public Currency CurrencySetting
        {
            get
            {
                return GetValueOrDefault<Currency>(CurrencySettingName, CurrencySettingDefault);
            }
            set
            {
                AddOrUpdateValue(CurrencySettingName, value);
                Save();
            }
        }
        public GoldPriceData Data
        {
            get
            {
                return GetValueOrDefault<GoldPriceData>(DataSettingName, DataSettingDefault);
            }
            set
            {
                AddOrUpdateValue(DataSettingName, value);
                Save();
            }
        }

        public GoldPriceModel[] Cache
        {
            get
            {
                return GetValueOrDefault<GoldPriceModel[]>(CacheSettingName, CacheSettinDeafult);
            }
            set
            {
                AddOrUpdateValue(CacheSettingName, value);
                Save();
            }
        }
    }
}
