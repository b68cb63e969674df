/*
 * Gold purities in thousandths, read against Divider, which equals K24.
 */
using System;

namespace GoldMind.Enum
{
    public enum Carat
    {
        K24 = 1000,
        K22 = 916,
        K18 = 750,
        K14 = 585,
        K12 = 500,
        K10 = 417,
        K9 = 375,

        Divider = 1000,
    }
}
