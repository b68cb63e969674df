/*
 * Builds a PriceCache on a UI thread against the price server. It checks that a first load fills
 * all 14 currencies and fires PriceLoadDone once. It also checks that UpdateAllPrices later
 * updates every currency again without replacing entries or firing the load event again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GoldMind.GoldPriceWebService;
using GoldMind.Model;
using GoldMind.ViewModels;
using Xunit;

namespace GoldMind.Tests
{
    public class PriceCacheTests
    {
        [Fact]
        public void AllCurrenciesArriveOnceThenRefreshInPlace()
        {
            Server.Start();
            using (var ui = new UiThread())
            {
                int loadDone = 0;
                var firstRound = new ManualResetEventSlim();
                // This is a set, so a currency updated twice counts only once toward the 14.
                var updated = new HashSet<Currency>();
                PriceCache cache = ui.Invoke(() =>
                {
                    var created = new PriceCache(new GoldPriceWebServiceClient());
                    created.PriceLoadDone += () =>
                    {
                        loadDone++;
                        firstRound.Set();
                    };
                    return created;
                });
                Assert.True(firstRound.Wait(UiThread.Bound), "PriceLoadDone never fired: " + ui.Error);

                GoldPriceModel euro = ui.Invoke(() =>
                {
                    Assert.Equal(14, cache.Currencys.Count);
                    Assert.Equal(Server.OuncePrice("EURO"), cache.GetPriceDataFromCache(Currency.EURO).PriceOz);
                    return cache.GetPriceDataFromCache(Currency.EURO);
                });

                var secondRound = new ManualResetEventSlim();
                ui.Invoke(() =>
                {
                    // The handler is added in the same queued work as UpdateAllPrices, so no
                    // update of the second round can arrive before it.
                    cache.PriceDataUpdated += model =>
                    {
                        updated.Add(model.Currency);
                        if (updated.Count == 14)
                            secondRound.Set();
                    };
                    cache.UpdateAllPrices();
                    return 0;
                });
                Assert.True(secondRound.Wait(UiThread.Bound), "The second round did not come: " + ui.Error);

                ui.Invoke(() =>
                {
                    // This is the same EURO object as after the first round, so an update changes
                    // the model in place instead of replacing it.
                    Assert.Same(euro, cache.GetPriceDataFromCache(Currency.EURO));
                    Assert.Equal(14, cache.Currencys.Count);
                    // The second round must not raise PriceLoadDone again.
                    Assert.Equal(1, loadDone);
                    return 0;
                });
            }
        }
    }
}
