/*
 * A TabControl that cannot take keyboard focus itself, so focus goes to its tabs and content. It
 * adds a HeaderBackground brush property with no default value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZALDERIX.UX.Controls
{
    public class TabbedPanel : TabControl
    {
        public static readonly DependencyProperty HeaderBackgroundProperty =
            DependencyProperty.Register(nameof(HeaderBackground), typeof(Brush), typeof(TabbedPanel));

        public Brush HeaderBackground
        {
            get => (Brush)GetValue(HeaderBackgroundProperty);
            set => SetValue(HeaderBackgroundProperty, value);
        }

        public TabbedPanel()
        {
            Focusable = false;
        }
    }
}
