/*
 * One-way binding converter that formats the bound value with the converter parameter used as a
 * composite format string, or falls back to the value's ToString when no parameter is given.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace GoldMind.ValueConverters
{
    public class ValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null)
            {
                String param = parameter.ToString();
                if (!string.IsNullOrEmpty(param))
                {
                    // Example: a parameter of {0:N2} with the value 1234.5 and an English culture
                    // gives 1,234.50.
                    return String.Format(culture, param, value);
                }
            }
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
} 
