/*
 * Formats a number with a count-dependent label, using a parameter shaped as
 * format|singular|plural.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZALDERIX.UX.Converters
{
	public sealed class NumberToPluralStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var (number, parameters) = (System.Convert.ToDecimal(value), ((string)parameter).Split('|'));

			var dString = number.ToString(parameters[0]);

			// Only exactly one picks the singular: the value 1 with "0|page|pages" gives "1 page",
			// while 0 gives "0 pages".
			return number == decimal.One ? returnString(1) : returnString(2);

			string returnString(in int paramIndex) => $"{dString} {parameters[paramIndex]}";
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
