/*
 * A GroupBox that looks up its own default style by the UXGroupBox type and adds a
 * HeaderBackground brush property, which is null unless set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZALDERIX.UX.Controls
{
    public class UXGroupBox : GroupBox
    {
        public static readonly DependencyProperty HeaderBackgroundProperty =
            DependencyProperty.Register(nameof(HeaderBackground), typeof(Brush), typeof(UXGroupBox));

        static UXGroupBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(UXGroupBox), new FrameworkPropertyMetadata(typeof(UXGroupBox)));
        }

        public Brush HeaderBackground
        {
            get => (Brush)GetValue(HeaderBackgroundProperty);
            set => SetValue(HeaderBackgroundProperty, value);
        }
    }
}
