/*
 * Runs the app twice on one storage folder through the phone program, and once in this process
 * with two view models in turn, to check that what one run saves in isolated storage the next one
 * shows. Each phone run gets its folder through PhoneSession, and the in-process test gets the
 * folder set by the static constructor. SavedKeys reads the settings file directly, so what was
 * written is checked before the next run starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using GoldMind.GoldPriceWebService;
using GoldMind.ViewModels;
using Xunit;

namespace GoldMind.Tests
{
    /// <summary>
    /// Leaving the app and coming back: what one run keeps in isolated storage, the next shows.
    /// </summary>
    public class LeavingTests
    {
        /// <summary>
        /// Runs before any test of the class, so view models built in this process read and write a
        /// new folder and find nothing saved there.
        /// </summary>
        static LeavingTests()
        {
            // This process's own isolated storage, for the view models made here.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", PhoneSession.NewStorage());
        }

        [Fact]
        public void SettingsChosenInOneRunAreTheNextRunsAndClosingSavesThePrices()
        {
            string storage = PhoneSession.NewStorage();
            using (var phone = new PhoneSession(storage))
            {
                string screen = phone.WaitForLoad();
                phone.Send("tap MyGoldWeightText");
                // The box already holds 1000, so typing 5 makes 10005, the value the second run
                // must show.
                phone.Send("type 5");
                phone.Send("tap CalculatorWeight");
                // Index 2 of the unit list is Ounce, which the next run's SettingUnitSelect must
                // show.
                phone.Send("select UnitSetting 2");
                phone.Send("select CurrencySetting " + PhoneSession.Items(screen, "CurrencySetting").IndexOf("Euro"));

                // Exit code 0 means the app closed without an unhandled error, and the keys are
                // read only after the process has ended.
                Assert.Contains("closed", phone.End("back"));
                Assert.Equal(0, phone.ExitCodeOnceEnded());
            }
            Assert.Contains("DataSetting", SavedKeys(storage));

            using (var phone = new PhoneSession(storage))
            {
                string first = phone.Send("screen");
                string loaded = phone.WaitForScreen("* Euro");

                Assert.Equal("10005", PhoneSession.Value(first, "MyGoldWeightText"));
                Assert.Equal("Ounce", PhoneSession.Value(first, "SettingUnitSelect"));
                // The setting holds the currency key EURO, while the list shows the name Euro.
                Assert.Equal("EURO", PhoneSession.Value(first, "SettingCurrencySelect"));
                Assert.Equal(14, PhoneSession.Items(loaded, "CurrencySetting").Count);
            }
        }

        [Fact]
        public void DeactivatedSavesThePricesAndActivatedStartsAgain()
        {
            string storage = PhoneSession.NewStorage();
            using (var phone = new PhoneSession(storage))
            {
                phone.WaitForLoad();

                Assert.Contains("deactivated", phone.End("deactivate"));
                Assert.Equal(0, phone.ExitCodeOnceEnded());
            }
            // Deactivating writes the CacheSetting key that the activated run below starts from.
            Assert.Contains("CacheSetting", SavedKeys(storage));

            using (var phone = new PhoneSession(storage, "--activated"))
            {
                string screen = phone.WaitForScreen("* US Dollar");

                Assert.Equal(Server.Format(Server.OuncePrice("USD")), PhoneSession.Value(screen, "PriceOz"));
                Assert.Equal(14, PhoneSession.Items(screen, "CurrencyCalculatorSetting").Count);
            }
        }

        [Fact]
        public void SavedPricesShowAtOnceAndTheCurrencyListsStillFill()
        {
            Server.Start();
            using (var ui = new UiThread())
            {
                var firstLoad = new ManualResetEventSlim();
                MainViewModel first = ui.Invoke(() =>
                {
                    var created = new MainViewModel(new GoldPriceWebServiceClient());
                    created.LoadDone += firstLoad.Set;
                    return created;
                });
                Assert.True(firstLoad.Wait(UiThread.Bound), "The first view model never loaded: " + ui.Error);

                var secondLoad = new ManualResetEventSlim();
                MainViewModel second = ui.Invoke(() =>
                {
                    // Saving and building the second view model run in one queued piece of work,
                    // so no server reply can be handled between them. The price the new model
                    // shows here can only come from what was saved.
                    first.SavePriceData();
                    var created = new MainViewModel(new GoldPriceWebServiceClient());
                    // Before any reply can arrive on this thread.
                    Assert.Equal(Server.OuncePrice("USD"), created.PriceData.PriceOz);
                    Assert.True(created.Calculator.Value > 0);
                    created.LoadDone += secondLoad.Set;
                    return created;
                });
                Assert.True(secondLoad.Wait(UiThread.Bound), "The restored view model never loaded: " + ui.Error);

                ui.Invoke(() =>
                {
                    // Once loaded, the second model lists each currency once, sorted by key in
                    // ordinal order, and its calculator still has a value.
                    string[] names = second.Currencys.Select(c => c.Key).ToArray();
                    Assert.Equal(14, names.Length);
                    Assert.Equal(names.OrderBy(n => n, StringComparer.Ordinal), names);
                    Assert.Equal(14, second.Calculator.Curs.Count);
                    Assert.True(second.Calculator.Value > 0);
                    return 0;
                });
            }
        }

        /// <summary>
        /// The keys that the stand-in phone's isolated storage holds in a folder.
        /// </summary>
        private static string[] SavedKeys(string storage)
        {
            // The phone keeps application settings in this one XML file under its storage folder,
            // with a Key attribute on each Setting element.
            string file = Path.Combine(storage, "PhoneIsolatedStorage", "__ApplicationSettings");
            return XDocument.Load(file).Root.Elements("Setting").Select(s => (string)s.Attribute("Key")).ToArray();
        }
    }
}
