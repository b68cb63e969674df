/*
 * Contract for an object whose weight unit a selector can read and change.
 */
namespace GoldMind
{
    public interface IUnitSelectSupport
    {
        Unit currentUnit();
        void changeUnit(Unit value);
    }
}
