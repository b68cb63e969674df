/*
 * Contract for an object whose current currency a selector can read and change.
 */
using GoldMind.GoldPriceWebService;

namespace GoldMind
{
    public interface ICurrencySelectSupport
    {
        Currency CurrenctCurrency();
        void ChangeCurrency(Currency value);
    }
}
