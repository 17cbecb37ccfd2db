/*
 * A DecimalUpDown that can set its Value to a preset QuickInsertValue in one step. There are two
 * ways to do this: clicking an optional template button named PART_QuickInsertButton, or pressing
 * QuickInsertKey while QuickInsertVisibility is Visible. Both paths end in InsertValue, which
 * copies QuickInsertValue into Value. For keys that don't match, the control handles input just as
 * the base class does.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// The part is optional: if a template has no such button, only the keyboard path inserts the
    /// value.
    /// </summary>
    [TemplatePart(Name = PART_QuickInsertButton, Type = typeof(Button))]
    public class QuickInsertDecimalUpDown : DecimalUpDown
    {
        private const string PART_QuickInsertButton = "PART_QuickInsertButton";

        /// <summary>
        /// Registered without metadata, so the default is Visibility.Visible (the enum's zero
        /// value), and the key shortcut is active until this is changed.
        /// </summary>
        public static readonly DependencyProperty QuickInsertVisibilityProperty =
            DependencyProperty.Register(nameof(QuickInsertVisibility), typeof(Visibility), typeof(QuickInsertDecimalUpDown));

        /// <summary>
        /// The default is null, so an unset QuickInsertValue clears Value when inserted.
        /// </summary>
        public static readonly DependencyProperty QuickInsertValueProperty =
            DependencyProperty.Register(nameof(QuickInsertValue), typeof(decimal?), typeof(QuickInsertDecimalUpDown));

        public static readonly DependencyProperty QuickInsertTooltipProperty =
            DependencyProperty.Register(nameof(QuickInsertTooltip), typeof(object), typeof(QuickInsertDecimalUpDown));

        /// <summary>
        /// The default is Key.None, so a real shortcut key has to be assigned before the keyboard
        /// path can match.
        /// </summary>
        public static readonly DependencyProperty QuickInsertKeyProperty =
            DependencyProperty.Register(nameof(QuickInsertKey), typeof(Key), typeof(QuickInsertDecimalUpDown));

        public static readonly DependencyProperty TextBoxIsTabStopProperty =
            DependencyProperty.Register(nameof(TextBoxIsTabStop), typeof(bool), typeof(QuickInsertDecimalUpDown));

        public bool TextBoxIsTabStop
        {
            get => (bool)GetValue(TextBoxIsTabStopProperty);
            set => SetValue(TextBoxIsTabStopProperty, value);
        }

        public Visibility QuickInsertVisibility
        {
            get => (Visibility)GetValue(QuickInsertVisibilityProperty);
            set => SetValue(QuickInsertVisibilityProperty, value);
        }

        public decimal? QuickInsertValue
        {
            get => (decimal?)GetValue(QuickInsertValueProperty);
            set => SetValue(QuickInsertValueProperty, value);
        }

        public object QuickInsertTooltip
        {
            get => GetValue(QuickInsertTooltipProperty);
            set => SetValue(QuickInsertTooltipProperty, value);
        }

        public Key QuickInsertKey
        {
            get => (Key)GetValue(QuickInsertKeyProperty);
            set => SetValue(QuickInsertKeyProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The pattern match skips the wiring when the part is missing or is not a Button.
            if (GetTemplateChild(PART_QuickInsertButton) is Button quickInsertButton)
            {
                quickInsertButton.Click += (sender, args) => InsertValue();
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Both conditions must hold. While the quick-insert feature is hidden, the key passes
            // through to the base handling unchanged.
            if (e.Key == QuickInsertKey && QuickInsertVisibility == Visibility.Visible)
            {
                InsertValue();
                // The event is marked handled before the base runs, so the base and later handlers
                // see it as already consumed.
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        private void InsertValue()
        {
            Value = QuickInsertValue;
        }
    }
}
