// Stand-in for the gold price server: answers the SOAP 1.1 call GetGoldPrice(cur) with that
// currency's GoldPriceData, computed from a price data file.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GoldPriceWebService
{
    public sealed class PriceServer : IDisposable
    {
        private const double GramsPerOunce = 31.1034768;

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://tempuri.org/";
        private static readonly XNamespace DataContract = "http://schemas.datacontract.org/2004/07/GoldPriceWebServiceLibrary";

        private readonly WebApplication _app;
        private readonly JsonElement _data;

        /// <summary>
        /// Serves at the address, on the framework's own web server, until disposed.
        /// </summary>
        public PriceServer(string address, string dataFile)
        {
            _data = JsonDocument.Parse(File.ReadAllText(dataFile)).RootElement;
            var uri = new Uri(address);
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(uri.GetLeftPart(UriPartial.Authority));
            _app = builder.Build();
            _app.MapPost(uri.AbsolutePath, Answer);
            _app.StartAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// The address that a client config file gives the service's endpoint.
        /// </summary>
        public static string Address(string configFile)
        {
            return XDocument.Load(configFile).Descendants("endpoint")
                .First(e => (string)e.Attribute("contract") == "GoldPriceWebService.IGoldPriceWebService")
                .Attribute("address").Value;
        }

        /// <summary>
        /// Returns once the process is asked to stop (Ctrl+C, SIGTERM).
        /// </summary>
        public void WaitForShutdown()
        {
            _app.WaitForShutdown();
        }

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
        }

        private async Task Answer(HttpContext context)
        {
            XDocument request = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
            XElement call = request.Descendants(Service + "GetGoldPrice").Single();
            context.Response.ContentType = "text/xml; charset=utf-8";
            await context.Response.WriteAsync(Envelope(call.Element(Service + "cur").Value).ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// The reply for one currency: ounce price = USD ounce price x rate, gram price = ounce
        /// price / 31.1034768, change = now - last close, percent = change / last close x 100.
        /// </summary>
        private XElement Envelope(string currency)
        {
            JsonElement c = _data.GetProperty("currencies").GetProperty(currency);
            double rate = c.GetProperty("rate").GetDouble();
            double rateLastClose = c.GetProperty("rateLastClose").GetDouble();
            double ounce = _data.GetProperty("usdOunce").GetDouble() * rate;
            double ounceLastClose = _data.GetProperty("usdOunceLastClose").GetDouble() * rateLastClose;
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
                new XElement(Soap + "Body",
                    new XElement(Service + "GetGoldPriceResponse",
                        new XElement(Service + "GetGoldPriceResult", new XAttribute(XNamespace.Xmlns + "a", DataContract),
                            // In the order the data contract serializer reads them: by name.
                            new XElement(DataContract + "Currency", currency),
                            new XElement(DataContract + "CurrencyName", c.GetProperty("name").GetString()),
                            new XElement(DataContract + "CurrencySymbol", c.GetProperty("symbol").GetString()),
                            new XElement(DataContract + "ExchangeRateChange", rate - rateLastClose),
                            new XElement(DataContract + "ExchangeRateChangeProcent", (rate - rateLastClose) / rateLastClose * 100),
                            new XElement(DataContract + "ExchangeRateCurrent", rate),
                            new XElement(DataContract + "ExchangeRateLastClose", (float)rateLastClose),
                            new XElement(DataContract + "GoldPriceChange", (float)(ounce - ounceLastClose)),
                            new XElement(DataContract + "GoldPriceChangeProcent", (float)((ounce - ounceLastClose) / ounceLastClose * 100)),
                            new XElement(DataContract + "GoldPriceGram", (float)(ounce / GramsPerOunce)),
                            new XElement(DataContract + "GoldPriceOzCurrent", (float)ounce),
                            new XElement(DataContract + "GoldPriceOzLastClose", (float)ounceLastClose),
                            new XElement(DataContract + "LastUpdate", _data.GetProperty("time").GetDateTime())))));
        }
    }
}
