/*
 * Negates a bound bool; ConvertBack reuses Convert, so a two-way binding flips it back the same
 * way.
 */
using System;
using System.Windows.Data;

namespace Norremex.Converters
{
    /// <summary>
    /// Turns a bool into its opposite, both ways.
    /// </summary>
    public class ReverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or any non-bool counts as false before negation, so it gives true.
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
