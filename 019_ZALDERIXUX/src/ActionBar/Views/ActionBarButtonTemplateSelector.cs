/*
 * Picks TallTemplate or ShortTemplate by the Size of the ActionBarButton that encloses the
 * container, and returns null when no such button is found above it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.ActionBar.Views
{
    public sealed class ActionBarButtonTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TallTemplate { get; set; }
        public DataTemplate ShortTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
            => UXViewExtensions.FindVisualParent<ActionBarButton>(container) is ActionBarButton button
              ? (button.Size == ActionBarSize.Full ? TallTemplate : ShortTemplate)
              : null;
    }

}
