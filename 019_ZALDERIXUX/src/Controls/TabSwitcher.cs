/*
 * A focusable placeholder inside a tab. When it receives keyboard focus, it steps the owning
 * TabControl one tab in Direction, then passes focus to the first focusable element of the
 * selected content. The parent TabControl (logical tree) and TabItem (visual tree) are looked up
 * on the first focus and cached. The tab changes only when focus arrives from inside the same
 * TabItem; focus from elsewhere just gets forwarded into the current content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// UX control that allows switching between tabs using the keyboard.
    /// </summary>
    public class TabSwitcher : Control
    {
        /// <summary>
        /// Gets or sets the direction to switch tabs in when no tabs are focusable in order to gain focus.
        /// </summary>
        public TabSwitcherDirection Direction
        {
            get => (TabSwitcherDirection)GetValue(DirectionProperty);
            set => SetValue(DirectionProperty, value);
        }
        public static readonly DependencyProperty DirectionProperty =
           DependencyProperty.Register(nameof(Direction), typeof(TabSwitcherDirection), typeof(TabSwitcher),
               new PropertyMetadata(TabSwitcherDirection.Next));

        private TabControl TabControl { get; set; }
        private TabItem TabItem { get; set; }

        /// <inheritdoc />
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (TabControl == null)
            {
                TabControl = this.FindLogicalParent<TabControl>();
            }

            if (TabItem == null)
            {
                TabItem = this.FindVisualParent<TabItem>();
            }

            // Compares the tab that held focus before with the tab containing this control, so
            // tabbing off the end of a tab's content moves to the neighbouring tab.
            if (((DependencyObject)e.OldFocus).FindVisualParent<TabItem>() == TabItem)
            {
                switch (Direction)
                {
                case TabSwitcherDirection.Next:
                    // The selection stops at the ends. For example, with 3 items and SelectedIndex
                    // 2, 2 > 2 is false, so the last tab stays selected; Previous likewise stops
                    // at index 0.
                    if (TabControl.Items.Count - 1 > TabControl.SelectedIndex)
                    {
                        TabControl.SelectedIndex++;
                    }
                    break;
                case TabSwitcherDirection.Previous:
                    if (TabControl.SelectedIndex > 0)
                    {
                        TabControl.SelectedIndex--;
                    }
                    break;
                }
            }

            // Runs at Loaded priority so that pending higher-priority work, such as layout of the
            // newly selected content, finishes before the first focusable child inside
            // PART_SelectedContentHost is searched for.
            Dispatcher.Invoke(
                () => Keyboard.Focus(((DependencyObject)TabControl.Template.FindName("PART_SelectedContentHost", TabControl))
                    .FindFirstFocusableChild()), DispatcherPriority.Loaded);

            // Marked handled so the bubbling focus event does not reach ancestor handlers.
            e.Handled = true;
        }
    }
}
