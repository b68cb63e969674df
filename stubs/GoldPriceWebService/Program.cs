// Stand-in for the gold price server, as a program: serves GetGoldPrice on the address that
// ServiceReferences.ClientConfig names, from prices.json, until stopped.
using System;
using System.IO;

namespace GoldPriceWebService
{
    public static class Program
    {
        public static void Main()
        {
            string address = PriceServer.Address(Path.Combine(AppContext.BaseDirectory, "ServiceReferences.ClientConfig"));
            using (var server = new PriceServer(address, Path.Combine(AppContext.BaseDirectory, "prices.json")))
            {
                Console.WriteLine("GoldPriceWebService listening on " + address);
                server.WaitForShutdown();
            }
        }
    }
}
