/*
 * Turns a double into a margin that has only its left side set, for example 12 becomes (12, 0, 0,
 * 0).
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZALDERIX.UX.Edit.Invoices.Common.Converters;

public class DoubleToLeftThicknessConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value must be a boxed double, or the unboxing cast throws.
        return new Thickness((double)value, 0, 0, 0);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only Left is returned, so any top, right or bottom values are dropped.
        return ((Thickness)value).Left;
    }
}
