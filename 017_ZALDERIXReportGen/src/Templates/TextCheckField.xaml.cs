/*
 * Declares a user control that wraps a single text run and gives it a bindable IsChecked flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates
{
   public partial class TextCheckField : System.Windows.Controls.UserControl
   {
      public bool IsChecked
      {
         get { return (bool)GetValue(IsCheckedProperty); }
         set { SetValue(IsCheckedProperty, value); }
      }
      /// <summary>
      /// Registered as a dependency property that defaults to false, so bindings and styles can set
      /// it through the wrapper's GetValue and SetValue.
      /// </summary>
      public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
         "IsChecked", typeof(bool), typeof(TextCheckField), new PropertyMetadata(false));

      public TextCheckField()
      {
         InitializeComponent();
      }
   }
}
