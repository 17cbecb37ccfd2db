/*
 * Turns a bool binding value into one of two UI elements held in the True and False dependency
 * properties, so XAML can show a different icon for each state. Any value that is not a bool, null
 * included, throws, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZALDERIX.UX.TranscriptRates.Views;

public sealed class BooleanToIconConverter : DependencyObject, IValueConverter {
   public static readonly DependencyProperty TrueProperty = DependencyProperty.Register("True", typeof(UIElement), typeof(BooleanToIconConverter));

   public UIElement True {
      get => (UIElement)GetValue(TrueProperty);
      set => SetValue(TrueProperty, value);
   }

   public static readonly DependencyProperty FalseProperty = DependencyProperty.Register("False", typeof(UIElement), typeof(BooleanToIconConverter));

   public UIElement False {
      get => (UIElement)GetValue(FalseProperty);
      set => SetValue(FalseProperty, value);
   }

   /// <summary>
   /// The error message reports the requested target type, not the type of the value received.
   /// </summary>
   public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      if (value is bool) {
         bool b = (bool)value;
         return b ? this.True : this.False;
      } else {
         throw new InvalidOperationException($"Cannot convert type of '{targetType}'. Expected bool.");
      }
   }

   public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      => throw new NotImplementedException();
}
