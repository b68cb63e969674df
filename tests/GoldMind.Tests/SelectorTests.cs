/*
 * Opens each selector page by tapping a field on the main page through the phone program. Each
 * test reads the list shown, picks one entry and checks what the main page shows after returning.
 * The selector lists carry no name on the screen, so Items is called with an empty name and reads
 * the first list. The unit selector sets the main page's unit, while the currency and carat
 * selectors set the calculator's.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace GoldMind.Tests
{
    /// <summary>
    /// The selector pages, opened from MainPage through the stand-in phone.
    /// </summary>
    public class SelectorTests
    {
        [Fact]
        public void UnitSelectorOpensOnTheCurrentUnitAndSetsTheChosenOne()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                phone.WaitForLoad();
                phone.Send("tap SettingUnitSelect");
                string selector = phone.Send("screen");
                phone.Send("select 3 1");
                string screen = phone.Send("screen");

                Assert.StartsWith("UnitSelector", selector);
                // The list opens with the current unit, Gram on a new folder, marked as selected,
                // and index 1 chosen above is Kilogram.
                Assert.Equal(new[] { "* Gram", "Kilogram", "Ounce", "OunceTroy" }, PhoneSession.Items(selector, ""));
                Assert.StartsWith("MainPage", screen);
                Assert.Equal("Kilogram", PhoneSession.Value(screen, "SettingUnitSelect"));
                // Back on the main page, the worth of the box's 1000 is now worked out per
                // kilogram.
                Assert.Equal(Server.Format(Server.OuncePrice("USD") / (Server.GramsPerOunce / 1000) * 1000), PhoneSession.Value(screen, "MyPriceText"));
            }
        }

        [Fact]
        public void CurrencySelectorListsAllCurrenciesByNameAndSetsTheCalculators()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                phone.WaitForLoad();
                phone.Send("tap CurrencyWeight");
                string selector = phone.Send("screen");
                List<string> items = PhoneSession.Items(selector, "");
                phone.Send("select 3 " + items.IndexOf("Japanese Yen"));
                string screen = phone.Send("screen");

                Assert.StartsWith("CurrencySelector", selector);
                Assert.Equal(14, items.Count);
                // The calculator's currency on a new folder is Euro, unlike the main page's US
                // Dollar.
                Assert.Contains("* Euro", items);
                List<string> names = items.Select(item => item.TrimStart('*', ' ')).ToList();
                Assert.Equal(names.OrderBy(name => name, System.StringComparer.Ordinal), names);
                Assert.Equal("JPY", PhoneSession.Value(screen, "CurrencyWeight"));
            }
        }

        [Fact]
        public void CaratSelectorSetsTheCalculatorsCaratAndValue()
        {
            using (var phone = new PhoneSession(PhoneSession.NewStorage()))
            {
                phone.WaitForLoad();
                phone.Send("tap CaratText");
                string selector = phone.Send("screen");
                phone.Send("select 3 5");
                string screen = phone.Send("screen");

                Assert.Contains("* K9", PhoneSession.Items(selector, ""));
                Assert.Equal("K22", PhoneSession.Value(screen, "CaratText"));
                // Index 5 is K22, so the value is the calculator's 1 gram at the euro gram price,
                // times 0.916.
                Assert.Equal(Server.Format(Server.OuncePrice("EURO") / Server.GramsPerOunce * 1 * 0.916), PhoneSession.Value(screen, "CalculatorValue"));
            }
        }
    }
}
