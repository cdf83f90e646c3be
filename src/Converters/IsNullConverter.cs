/*
 * Maps a bound value to one of two fixed objects chosen at construction, depending only on whether
 * the value is null.
 */
using System;
using System.Windows.Data;

namespace Norremex.Converters
{
    /// <summary>
    /// Gives whenNull for a null value, otherwise the other value.
    /// </summary>
    public class IsNullConverter : IValueConverter
    {
        private object whenNull;
        private object otherwise;

        public IsNullConverter(object whenNull, object otherwise)
        {
            this.whenNull = whenNull;
            this.otherwise = otherwise;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a null reference counts; an empty string, false or zero all give otherwise.
            return value == null ? whenNull : otherwise;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding.DoNothing leaves the source unchanged, so a two-way binding writes nothing
            // back.
            return Binding.DoNothing;
        }
    }
}
