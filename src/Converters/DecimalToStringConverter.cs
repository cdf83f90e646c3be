/*
 * A multi-binding converter that formats a float or double to a bound number of decimals and
 * parses text back into a double.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;


namespace Norremex.Converters
{
    public class DecimalToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Needs at least two values, the number then the decimal count; any other types yield
            // an empty string.
            if ((values[0] is float || values[0] is double) &&
                values[1] is int)
            {
                int decimals = (int)values[1];
                // The whole array is passed as the format arguments, so {0} is values[0]. For
                // example, 3.14159 with 2 builds "{0:F2}" and returns "3.14".
                return string.Format("{0:F" + decimals + "}", values);
            }
            return "";
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {
                string s = (string)value;
                double result = System.Convert.ToDouble(s);
                return new object[] { result };
            }
            else
                return new object[] { 0 };
        }
    }
}
