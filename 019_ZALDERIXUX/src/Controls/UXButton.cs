/*
 * A Button given its own default style key and a CornerRadius dependency property for that style
 * to use.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// A customized <see cref="Button"/> with built in verb styles, coloring and corner radius.
    /// </summary>
    public sealed class UXButton : Button
    {
        public static DependencyProperty CornerRadiusProperty;

        static UXButton()
        {
            // Without this override the control would fall back to Button's default style instead
            // of one keyed to UXButton.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(UXButton), new FrameworkPropertyMetadata(typeof(UXButton)));

            // Registered in the static constructor, which runs before any instance can read or set
            // CornerRadius.
            CornerRadiusProperty =
                DependencyProperty.Register(
                    "CornerRadius", typeof(CornerRadius), typeof(UXButton));
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius) GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
