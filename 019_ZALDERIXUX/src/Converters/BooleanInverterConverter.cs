/*
 * Negates a bound boolean in both directions, so ConvertBack repeats the negation; a null or
 * non-bool value makes the cast throw.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZALDERIX.UX.Converters;

public sealed class BooleanInverterConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !(bool)value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !(bool)value;
    }
}
