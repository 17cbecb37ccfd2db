/*
 * Stand-ins for the Extended WPF Toolkit's IntegerUpDown and DecimalUpDown (Xceed.Wpf.Toolkit):
 * TextBox-based up-downs (see UpDownBase) that parse with the current culture and step by one.
 */
using System.Globalization;

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : UpDownBase<int>
    {
        protected override string ConvertValueToText() => Value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;

        protected override int? ConvertTextToValue(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return int.TryParse(text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out var value) ? value : Value;
        }

        /// <summary>
        /// Steps by a fixed one, as DecimalUpDown does, with no bounds; the toolkit's up-downs step
        /// by their Increment property and clip to Minimum and Maximum.
        /// </summary>
        protected override int? Step(int direction) => (Value ?? 0) + direction;
    }

    public class DecimalUpDown : UpDownBase<decimal>
    {
        protected override string ConvertValueToText() => Value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;

        protected override decimal? ConvertTextToValue(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return decimal.TryParse(text, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture, out var value) ? value : Value;
        }

        protected override decimal? Step(int direction) => (Value ?? 0m) + direction;
    }
}
