using System;
using System.Windows.Data;

namespace Norremex.Converters
{
    /// <summary>
    /// Gives whenEqual when the value equals compare, otherwise the other value. Back, whenEqual
    /// gives compare, and for a bool compare anything else gives its opposite.
    /// </summary>
    public class EqualConverter : IValueConverter
    {
        private object compare;
        private object whenEqual;
        private object otherwise;

        public EqualConverter(object compare, object whenEqual, object otherwise)
        {
            this.compare = compare;
            this.whenEqual = whenEqual;
            this.otherwise = otherwise;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Equals(value, compare) ? whenEqual : otherwise;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (Equals(value, whenEqual))
                return compare;
            if (compare is bool)
                return !(bool)compare;
            return Binding.DoNothing;
        }
    }
}
