/*
 * Maps a bound enum value to true when it equals the member named by the converter parameter, and
 * maps a checked box back by parsing that parameter into the target enum type, so one enum property can drive
 * several check boxes.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALDERIX.ReportGen.Templates
{
   public class EnumBooleanConverter : IValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         string enumString = parameter as string;
         if (enumString == null) return DependencyProperty.UnsetValue;
         // Rejects values that match no named member, such as an integer cast to the enum type.
         if (!Enum.IsDefined(value.GetType(), value)) return DependencyProperty.UnsetValue;
         // Enum.Parse throws when the parameter names no member of the value's type.
         var enumValue = Enum.Parse(value.GetType(), enumString);
         return enumValue.Equals(value);
      }
      public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         var enumString = parameter as string;
         if (enumString == null) return DependencyProperty.UnsetValue;
         // Only a check box that becomes checked selects its member; one that unchecks leaves the property alone.
         return value is true ? Enum.Parse(targetType, enumString) : Binding.DoNothing;
      }
   }
}
