/*
 * Shows the domain's DateOnly (or DateOnly?) in a WPF date control and writes the picked date
 * back: DateOnly to DateTime and back, null staying null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZALDERIX.UX.Converters
{
    public sealed class DateOnlyToDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateOnly date ? date.ToDateTime() : (DateTime?)null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime dateTime ? DateOnly.FromDateTime(dateTime) : (DateOnly?)null;
        }
    }
}
