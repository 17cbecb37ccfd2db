/*
 * Holds a single UI element, Icon, as a dependency property so a style or template can bind and
 * show it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
	public class IconContainer : Control
	{

		public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(UIElement), typeof(IconContainer));

		public UIElement Icon
		{
			get => (UIElement)GetValue(IconProperty);
			set => SetValue(IconProperty, value);
		}

    }
}
