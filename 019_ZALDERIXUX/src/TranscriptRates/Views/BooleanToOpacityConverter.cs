/*
 * Maps a bool binding value to one of two opacities held in the True and False dependency
 * properties. For example, with True at 1.0 and False at 0.4, false becomes 0.4. A value that is
 * not a bool, null included, throws, and ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZALDERIX.UX.TranscriptRates.Views;

public sealed class BooleanToOpacityConverter : DependencyObject, IValueConverter {
   /// <summary>
   /// Both properties are registered without metadata, so an unset one defaults to 0.0, which is
   /// fully transparent.
   /// </summary>
   public static readonly DependencyProperty TrueProperty = DependencyProperty.Register("True", typeof(double), typeof(BooleanToOpacityConverter));

   public double True {
      get => (double)this.GetValue(TrueProperty);
      set => this.SetValue(TrueProperty, value);
   }

   public static readonly DependencyProperty FalseProperty = DependencyProperty.Register("False", typeof(double), typeof(BooleanToOpacityConverter));

   public double False {
      get => (double)this.GetValue(FalseProperty);
      set => this.SetValue(FalseProperty, value);
   }

   public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      if (value is bool bl) {
         return bl ? this.True : this.False;
      } else {
         throw new InvalidOperationException($"Cannot convert type of '{targetType}'. Expected bool.");
      }
   }

   public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      => throw new NotImplementedException();
}
