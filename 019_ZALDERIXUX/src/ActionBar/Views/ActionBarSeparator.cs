/*
 * Defines a toolbar separator that is just an ActionBarItem drawn by its own type-keyed theme
 * style.
 */
using System.Windows;

namespace ZALDERIX.UX.ActionBar.Views
{
    public sealed class ActionBarSeparator : ActionBarItem
    {
        static ActionBarSeparator()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ActionBarSeparator), new FrameworkPropertyMetadata(typeof(ActionBarSeparator)));
        }
    }
}
