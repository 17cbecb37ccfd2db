/*
 * Binds an enum property to radio buttons. Convert reports whether the value equals the enum
 * member named by the parameter, and ConvertBack turns a checked button back into that member.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZALDERIX.UX.Converters
{
    public sealed class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A number that names no member of its enum gives UnsetValue, so the binding falls
            // back instead of checking a button.
            if (value != null && !Enum.IsDefined(value.GetType(), value))
                return DependencyProperty.UnsetValue;

            // test the binding based on Enum string
            if (value != null && parameter is string param)
                return Enum.Parse(value.GetType(), param).Equals(value);

            // else test binding based on boolean
            return object.Equals(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (object.Equals(value, true) && parameter is string param)
                return Enum.Parse(targetType, param);

            // A non-string parameter is pushed back only on true, so unchecking leaves the source
            // alone.
            if (!object.Equals(value, true))
                return Binding.DoNothing;

            return parameter;
        }
    }
}
