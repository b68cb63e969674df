/*
 * Drives the app's main page through the phone program and checks what the screen shows against
 * prices worked out from the server's data file. Each test starts a fresh phone process on a new
 * storage folder and waits for the load to end. It then sends taps, typing, list selections and
 * slider moves; Send returns only what the phone printed up to its ok. Expected numbers go through
 * Server.Format, so they are cast to float and written with two decimals in en-US, as the screen
 * shows them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GoldMind.Tests
{
    /// <summary>
    /// The main page's jobs, through the stand-in phone with the server stand-in running.
    /// </summary>
    public class MainPageTests
    {
        [Fact]
        public void StartShowsMainPageWithAllCurrenciesOnceLoaded()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                string screen = phone.WaitForLoad();

                Assert.StartsWith("MainPage", screen);
                Assert.Equal(14, PhoneSession.Items(screen, "CurrencySetting").Count);
                // US Dollar is the currency selected on a new storage folder.
                Assert.Contains("* US Dollar", PhoneSession.Items(screen, "CurrencySetting"));
                Assert.Equal(14, PhoneSession.Items(screen, "CurrencyCalculatorSetting").Count);
            }
        }

        [Fact]
        public void GoldPriceShowsTheSavedCurrencysPricesWithItsSymbol()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                string screen = phone.WaitForLoad();

                // The price line must be followed by a TextBlock showing the currency's symbol,
                // which is $ for USD.
                Assert.Matches(@"PriceOz: " + Regex.Escape(Server.Format(Server.OuncePrice("USD"))) + @"\s+\d+ TextBlock: \$", screen);
                Assert.Matches(@"PriceGram: " + Regex.Escape(Server.Format(Server.OuncePrice("USD") / Server.GramsPerOunce)) + @"\s+\d+ TextBlock: \$", screen);
                Assert.Contains("TextBlock: Gold price per ounce", screen);
            }
        }

        [Fact]
        public void MyGoldTakesDigitsOnlyAndShowsItsWorthOnLeaving()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                phone.WaitForLoad();
                phone.Send("tap MyGoldWeightText");
                // The four < take off the box's four starting characters of 1000, and the letter a
                // is blocked, so only 25 stays.
                phone.Send("type <<<<25a");
                phone.Send("tap CalculatorWeight");
                string screen = phone.Send("screen");

                Assert.Equal("25", PhoneSession.Value(screen, "MyGoldWeightText"));
                // The unit on a new folder is Gram, so the worth is the USD ounce price /
                // GramsPerOunce * 25.
                Assert.Equal(Server.Format(Server.OuncePrice("USD") / Server.GramsPerOunce * 25), PhoneSession.Value(screen, "MyPriceText"));
            }
        }

        [Fact]
        public void CurrencyAndUnitChosenInTheListsChangePriceAndWorth()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                string screen = phone.WaitForLoad();
                // The euro entry is found by the name it shows, so the index follows whatever
                // order the app sorts the list in.
                int euro = PhoneSession.Items(screen, "CurrencySetting").IndexOf("Euro");
                phone.Send("select CurrencySetting " + euro);
                phone.Send("select UnitSetting 1");
                screen = phone.Send("screen");

                Assert.Equal("EURO", PhoneSession.Value(screen, "SettingCurrencySelect"));
                Assert.Matches(@"PriceOz: " + Regex.Escape(Server.Format(Server.OuncePrice("EURO"))) + @"\s+\d+ TextBlock: €", screen);
                // Unit 1 is Kilogram, so the price per kilogram is the ounce price /
                // (GramsPerOunce / 1000), times the box's 1000.
                Assert.Equal(Server.Format(Server.OuncePrice("EURO") / (Server.GramsPerOunce / 1000) * 1000), PhoneSession.Value(screen, "MyPriceText"));
            }
        }

        [Fact]
        public void UpdateAsksAgainAndStopsItsStoryboardWhenThePriceArrives()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                phone.WaitForLoad();

                // Both storyboard lines come back in this one reply, because the phone answers a
                // command only once the app has done everything the tap started.
                string tapped = phone.Send("tap Update");
                Assert.Contains("storyboard begins", tapped);
                Assert.Contains("storyboard stops", tapped);
                Assert.Contains("storyboards running: none", phone.Send("screen"));
            }
        }

        [Fact]
        public void AboutGoldOpensTheBrowser()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                phone.WaitForLoad();

                Assert.Contains("browser: http://en.wikipedia.org/wiki/Gold", phone.Send("tap AboutGold"));
            }
        }

        [Fact]
        public void CalculatorValueFollowsWeightUnitCurrencyAndCarat()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                string screen = phone.WaitForLoad();
                int euro = PhoneSession.Items(screen, "CurrencyCalculatorSetting").IndexOf("Euro");
                phone.Send("tap CalculatorWeight");
                // The calculator's weight starts at 1, so typing 0 makes 10; the tap on
                // MyGoldWeightText then moves off it.
                phone.Send("type 0");
                phone.Send("tap MyGoldWeightText");
                phone.Send("select UnitCalculatorSetting 1");
                phone.Send("select CurrencyCalculatorSetting " + euro);
                // Slider position 4 gives K18, as RuleTests also checks.
                phone.Send("slide CaratSlider 4");
                screen = phone.Send("screen");

                Assert.Equal("K18", PhoneSession.Value(screen, "CaratText"));
                // This is 10 kg at the euro price per kilogram, times 0.75 for K18.
                Assert.Equal(Server.Format(Server.OuncePrice("EURO") / (Server.GramsPerOunce / 1000) * 10 * 0.75), PhoneSession.Value(screen, "CalculatorValue"));
            }
        }

        [Fact]
        public void WithoutANetworkTheAppSaysSoAndLeaves()
        {
            // Here the phone runs in a network namespace with no link up, so the app finds no
            // connection.
            using (var phone = new PhoneSession(PhoneSession.NewStorage(), network: false))
            {
                string output = phone.Exit();

                Assert.Contains("message box: No internet connection is available.", output);
                // It goes back, which on the first page ends the app.
                Assert.Contains("InvalidOperationException: There is no page to go back to.", output);
                // The failed going back ends the phone program through its unhandled error path,
                // which returns 1.
                Assert.Equal(1, phone.ExitCodeOnceEnded());
            }
        }

        [Fact]
        public void WhenTheServerDoesNotAnswerTheAppSaysItCannotConnectAndLeaves()
        {
            // The namespace has links up, so the app sees a network, but the server cannot be
            // reached from inside it.
            using (var phone = new PhoneSession(PhoneSession.NewStorage(), server: false))
            {
                string output = phone.Exit();

                Assert.Contains("message box: Can't connect to server try again later", output);
                Assert.Contains("InvalidOperationException: There is no page to go back to.", output);
                Assert.Equal(1, phone.ExitCodeOnceEnded());
            }
        }
    }
}
