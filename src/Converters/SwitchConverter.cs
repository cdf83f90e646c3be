/*
 * Maps a numeric index to an entry of a fixed object array, and maps an entry back to its index as
 * a float, double or int to match the binding target.
 */
using System;
using System.Windows.Data;

namespace Norremex.Converters
{
    /// <summary>
    /// Converter for Combo item display
    /// </summary>
    public class SwitchConverter : IValueConverter
    {
        private object[] Item;
        public SwitchConverter(object[] Item)
        {
            this.Item = Item;

        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Floats and doubles are truncated toward zero by the cast, so 2.7 selects Item[2] and
            // -0.5 selects Item[0]. An index outside the array throws.
            if (value is int)
                return Item[(int)value];
            else if (value is float)
                return Item[(int)((float)value)];
            else if (value is double)
                return Item[(int)((double)value)];
            // Any other value type is logged as a warning and yields null.
            Log.ToConsole(LogMsgType.Warning, "Norremex.Converters.SwitchConverter.Convert: Error values type");
            return null;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int index = -1;
            // The scan does not stop at a match, so with duplicate entries the last index wins; no
            // match leaves -1.
            for (int i = 0; i < Item.Length; i++)
            {
                if (Item[i].Equals(value))
                    index = i;
            }
            if (targetType.Equals(typeof(float)))
                return (float)index;
            else if (targetType.Equals(typeof(double)))
                return (double)index;
            else
                return index;
        }
    }
}
