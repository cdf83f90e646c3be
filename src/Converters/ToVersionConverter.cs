/*
 * WPF value converter that turns an int[] version into display text: the prefix followed by "a.b",
 * or by "a.b.c" when n is 3. ConvertBack does not rebuild a version; it only reports whether the
 * value was a string.
 */
using System;
using System.Windows.Data;
using Norremex.General;
using Norremex.Logger.Struct;

namespace Norremex.Converters
{
    public class ToVersionConverter : IValueConverter
    {
        /// <summary>
        /// Defaults to no prefix and two version parts.
        /// </summary>
        public ToVersionConverter() : this("", 2) { }
        public ToVersionConverter(string preText) : this(preText, 2) { }
        string preText="";
        int n=2;
        public ToVersionConverter(string preText,int n)
        {
            this.preText = preText;
            this.n = n;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not an int[], null included, gives "N/A" and a warning.
            if (!(value is int[]))
            {
                Log.ToConsole(LogMsgType.Warning, "Norremex.Converters.ToVersionConverter: Error values type");
                return "N/A";
            }
            int[] tData = (int[])value;
            // Example: preText "v", n 3 and {2, 5, 16} give "v2.5.16"; any n other than 3 shows
            // only the first two parts.
            String str=preText + tData[0] + "." + tData[1];
            if (n == 3)
            {
                str += "." + tData[2];
            }
            return str;
        }

        public object ConvertBack(object value, Type targetType
            , object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns 1 for any string and 0 otherwise, without parsing the text.
            if (!(value is String))
            {
                return 0;
            }            
            else return 1;
        }

        #endregion
    }
}
