using System;
using System.Globalization;
using System.IO;
using System.Text.Json;
using GoldPriceWebService;

namespace GoldMind.Tests
{
    /// <summary>
    /// The gold price server stand-in, started once for all tests, and the prices its data file
    /// gives.
    /// </summary>
    internal static class Server
    {
        internal const double GramsPerOunce = 31.1034768;

        internal static readonly CultureInfo Culture = CultureInfo.GetCultureInfo("en-US");

        private static readonly Lazy<PriceServer> _server = new Lazy<PriceServer>(() =>
            new PriceServer(PriceServer.Address(Path.Combine(AppContext.BaseDirectory, "ServiceReferences.ClientConfig")),
                            Path.Combine(AppContext.BaseDirectory, "prices.json")));

        private static readonly JsonElement _data =
            JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "prices.json"))).RootElement;

        internal static void Start()
        {
            _ = _server.Value;
        }

        /// <summary>
        /// The USD ounce price times the currency's rate.
        /// </summary>
        internal static float OuncePrice(string currency)
        {
            return (float)(_data.GetProperty("usdOunce").GetDouble()
                           * _data.GetProperty("currencies").GetProperty(currency).GetProperty("rate").GetDouble());
        }

        internal static string Format(double value)
        {
            return ((float)value).ToString("N2", Culture);
        }
    }
}
