/*
 * Checks the two value converters on their own with the invariant culture: one formats a single
 * value through the format string given as its parameter, the other joins several values into one
 * string.
 */
using System.Globalization;
using GoldMind.ValueConverters;
using Xunit;

namespace GoldMind.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void ValueConverterFormatsWithItsParameterOrPlainWithout()
        {
            var converter = new ValueConverter();

            Assert.Equal("12.35", converter.Convert(12.345, typeof(string), "{0:F2}", CultureInfo.InvariantCulture));
            Assert.Equal("12.345", converter.Convert(12.345, typeof(string), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void StringConcatJoinsTheValuesEachFollowedByASpace()
        {
            // The null is skipped and adds no space of its own, so the result is "1,234 USD " with
            // only its trailing space.
            object joined = new StringConcat().Convert(new object[] { "1,234", null, "USD" }, typeof(string), null, CultureInfo.InvariantCulture);

            Assert.Equal("1,234 USD ", joined);
        }
    }
}
