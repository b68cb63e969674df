/*
 * Checks rules of the calculator view model and of the main page's weight key handler directly,
 * without the phone program. It covers how slider positions map to carats, whether property change
 * notices name real properties, and which keys the weight box lets through.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Input;
using GoldMind.Enum;
using GoldMind.GoldPriceWebService;
using GoldMind.ViewModels;
using Xunit;

namespace GoldMind.Tests
{
    /// <summary>
    /// The rules that the calculator and the weight boxes rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Positions are rounded half to even before mapping, so 2.5 goes to 2 (K12), 3.5 to 4
        /// (K18) and 5.6 to 6 (K24), while -1 and 7 lie outside and give K9.
        /// </summary>
        [Theory]
        [InlineData(2.5, Carat.K12)]
        [InlineData(3.5, Carat.K18)]
        [InlineData(5.6, Carat.K24)]
        [InlineData(1, Carat.K10)]
        [InlineData(-1, Carat.K9)]
        [InlineData(7, Carat.K9)]
        public void ChangeCaratRoundsToEvenAndMapsPositions(double position, Carat carat)
        {
            var calculator = new CalculatorViewModel(null);

            calculator.ChangeCarat(position);

            Assert.Equal(carat, calculator.Carat);
        }

        [Fact]
        public void CalculatorsCurrencyChangeNamesAPropertyThatItHas()
        {
            var calculator = new CalculatorViewModel(null);
            var names = new List<string>();
            calculator.PropertyChanged += (sender, e) => names.Add(e.PropertyName);

            calculator.ChangeCurrency(Currency.JPY);

            Assert.NotEmpty(names);
            // A name with no matching property would leave bindings to the view model without an
            // update.
            Assert.All(names, name => Assert.NotNull(typeof(CalculatorViewModel).GetProperty(name)));
        }

        [Theory]
        [InlineData("12", Key.D5, 53, false)]
        [InlineData("12", Key.Unknown, 190, false)]
        [InlineData("12", Key.Unknown, 188, false)]
        [InlineData("12.", Key.Unknown, 190, true)]
        [InlineData("", Key.Unknown, 190, true)]
        [InlineData("12", Key.A, 65, true)]
        [InlineData("", Key.Back, 8, false)]
        public void WeightKeysPassOnlyWhileTheTextStaysANumber(string text, Key key, int code, bool blocked)
        {
            // The page is built without running its constructor, so its private handler can be
            // called by reflection with no page UI loaded.
            var page = (MainPage)RuntimeHelpers.GetUninitializedObject(typeof(MainPage));
            var e = new KeyEventArgs(key, code);

            typeof(MainPage).GetMethod("TextBox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(page, new object[] { new TextBox { Text = text }, e });

            // Handled set to true means the key was blocked and never reaches the text.
            Assert.Equal(blocked, e.Handled);
        }
    }
}
