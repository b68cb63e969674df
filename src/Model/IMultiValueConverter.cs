using System;
using System.Globalization;

namespace GoldMind.Model
{
    /// <summary>
    /// Converts several bound values into one, and back; the phone's Silverlight has no such
    /// interface.
    /// </summary>
    public interface IMultiValueConverter
    {
        Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture);

        Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture);
    }
}
