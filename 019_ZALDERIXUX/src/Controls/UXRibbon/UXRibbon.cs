/*
 * Ribbon building blocks: an items control, a button and a separator, each pointing its default
 * style key at its own type so the theme styles for these types apply; the button adds Icon and
 * IconWidth for its template.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls.UXRibbon
{
    public class UXRibbon : ItemsControl
    {
        static UXRibbon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UXRibbon), new FrameworkPropertyMetadata(typeof(UXRibbon)));
        }
    }

    public class UXRibbonButton : Button
    {
        /// <summary>
        /// Both registered without metadata, so Icon defaults to null and IconWidth to 0.
        /// </summary>
        public static DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(UIElement), typeof(UXRibbonButton));
        public static DependencyProperty IconWidthProperty = DependencyProperty.Register("IconWidth", typeof(double), typeof(UXRibbonButton));

        public UIElement Icon
        {
            get => (UIElement)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public double IconWidth
        {
            get => (double)GetValue(IconWidthProperty);
            set => SetValue(IconWidthProperty, value);
        }

        static UXRibbonButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UXRibbonButton), new FrameworkPropertyMetadata(typeof(UXRibbonButton)));
        }
    }

    public class UXRibbonSeparator : Separator
    {
        static UXRibbonSeparator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UXRibbonSeparator), new FrameworkPropertyMetadata(typeof(UXRibbonSeparator)));
        }
    }
}
