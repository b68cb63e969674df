/*
 * Multi-binding converter that joins the text of each non-null input, each followed by one space,
 * so any non-empty result ends with a trailing space. Converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using GoldMind.Model;

namespace GoldMind.ValueConverters
{
    public class StringConcat : IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType, Object parameter,
            CultureInfo culture)
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach(object o in values)
            {
                // Null inputs are skipped, so an empty or all-null array gives an empty string.
                if(o != null)
                {
                    sb.Append(o.ToString() + " ");
                }
            }

            return sb.ToString();
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

   

}
