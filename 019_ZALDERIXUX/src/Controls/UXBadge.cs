using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// A specialized content control meant to display an alert or indicator as a circular badge indicating
    /// a number or something similar.
    /// </summary>
    public sealed class UXBadge : ContentControl
    {
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(
                "CornerRadius", typeof(CornerRadius), typeof(UXBadge));

        public UXBadge()
        {
            Focusable = false;
        }

        static UXBadge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(UXBadge), new FrameworkPropertyMetadata(typeof(UXBadge)));
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius) GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
