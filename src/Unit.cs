/*
 * Each value over Divider is how many of that unit make one troy ounce.
 */
namespace GoldMind
{
    public enum Unit : long
    {
        OunceTroy = 1L * 10000000000L,
        Gram = 311034768000L,  
        Ounce = 10971428571L,
        Kilogram = 311034768L,

        Divider = 1L * 10000000000L,
    }

    
}
