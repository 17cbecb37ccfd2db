/*
 * Header control with an icon and a title. Its look comes from a default style keyed to this type.
 */
using System.Windows;
using System.Windows.Controls;

#nullable enable

namespace ZALDERIX.UX.Settings.Views
{
    public class SettingsItemHeader : Control
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(UIElement), typeof(SettingsItemHeader));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(SettingsItemHeader));

        /// <summary>
        /// Without this override the control would use the plain Control style and show neither the
        /// Icon nor the Title.
        /// </summary>
        static SettingsItemHeader() =>
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SettingsItemHeader),
                new FrameworkPropertyMetadata(typeof(SettingsItemHeader)));

        public UIElement Icon
        {
            get => (UIElement)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// The header only displays content, so Tab moves past it.
        /// </summary>
        public SettingsItemHeader() =>
            IsTabStop = false;
    }
}
