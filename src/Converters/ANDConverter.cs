/*
 * Combines several bound values into one bool for a multi-binding; it converts one way only.
 */
using System;
using System.Windows.Data;

namespace Norremex.Converters
{
    /// <summary>
    /// True only when every bound value is the bool true.
    /// </summary>
    public class ANDConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            foreach (object value in values)
            {
                // Anything but a bool true, including null or an unset value, gives false; an
                // empty values array gives true.
                if (!(value is bool && (bool)value))
                    return false;
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
