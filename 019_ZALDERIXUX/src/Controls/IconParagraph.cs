/*
 * A content control that shows an icon beside its content. The static constructor registers Icon
 * and IconSize for the template to bind. It also points the default style key at IconParagraph, so
 * the theme style for this type is applied.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
    public class IconParagraph : ContentControl
    {
        public static DependencyProperty IconProperty;
        public static DependencyProperty IconSizeProperty;

        static IconParagraph()
        {
            IconProperty = DependencyProperty.Register(nameof(Icon), typeof(UIElement), typeof(IconParagraph));
            // IconSize is registered without metadata, so it stays 0 until set.
            IconSizeProperty = DependencyProperty.Register(nameof(IconSize), typeof(double), typeof(IconParagraph));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(IconParagraph), new FrameworkPropertyMetadata(typeof(IconParagraph)));
        }

        public UIElement Icon
        {
            get => (UIElement)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public double IconSize
        {
            get => (double)GetValue(IconSizeProperty);
            set => SetValue(IconSizeProperty, value);
        }

    }
}
