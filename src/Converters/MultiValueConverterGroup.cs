/*
 * Chains converters so one multi-binding can combine its values and then reshape the result; for
 * example, ANDConverter followed by ReverseConverter gives true unless every value is true. Only
 * the forward direction works.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Norremex.Converters
{
    /// <summary>
    /// Runs the multi-value converter, then passes its result through each converter of the list
    /// in order.
    /// </summary>
    public class MultiValueConverterGroup : IMultiValueConverter
    {
        private IMultiValueConverter multiValueConverter;
        private List<IValueConverter> converters;

        public MultiValueConverterGroup(IMultiValueConverter multiValueConverter, List<IValueConverter> converters)
        {
            this.multiValueConverter = multiValueConverter;
            this.converters = converters;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = multiValueConverter.Convert(values, targetType, parameter, culture);
            // Each converter gets the previous result with the same target type, parameter and
            // culture, so the order of the list matters; an empty list returns the multi-value
            // result unchanged.
            foreach (IValueConverter converter in converters)
            {
                result = converter.Convert(result, targetType, parameter, culture);
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
