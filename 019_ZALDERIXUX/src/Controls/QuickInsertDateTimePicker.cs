/*
 * A date-time picker with a quick-insert action. A template button or a configured key sets Value
 * from a replaceable provider, which by default returns the current date and time. On every value
 * change it keeps the same date-time part selected that was selected before.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ZALDERIX.UX.Controls
{
    [TemplatePart(Name = PART_QuickInsertButton, Type = typeof(Button))]
    public class QuickInsertDateTimePicker : Xceed.Wpf.Toolkit.DateTimePicker
    {
        private const string PART_QuickInsertButton = "PART_QuickInsertButton";

        /// <summary>
        /// The default provider is a delegate in the metadata. Setting another Func inserts a
        /// different value, and a provider that returns null empties the picker.
        /// </summary>
        public static readonly DependencyProperty QuickInsertValueProviderProperty = DependencyProperty.Register(
          nameof(QuickInsertValueProvider),
          typeof(Func<DateTime?>),
          typeof(QuickInsertDateTimePicker),
            new PropertyMetadata((Func<DateTime?>)(() => DateTime.Now)));

        public static readonly DependencyProperty QuickInsertTooltipProperty = DependencyProperty.Register(
            nameof(QuickInsertTooltip),
            typeof(object),
            typeof(QuickInsertDateTimePicker));

        public static readonly DependencyProperty QuickInsertKeyProperty = DependencyProperty.Register(
            nameof(QuickInsertKey),
            typeof(Key),
            typeof(QuickInsertDateTimePicker));

        public static readonly DependencyProperty DefaultDateTimePartProperty = DependencyProperty.Register(
            nameof(DefaultDateTimePart),
           typeof(Xceed.Wpf.Toolkit.DateTimePart),
           typeof(QuickInsertDateTimePicker));

        public Func<DateTime?> QuickInsertValueProvider
        {
            get => (Func<DateTime?>)GetValue(QuickInsertValueProviderProperty);
            set => SetValue(QuickInsertValueProviderProperty, value);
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

        public Xceed.Wpf.Toolkit.DateTimePart DefaultDateTimePart
        {
            get => (Xceed.Wpf.Toolkit.DateTimePart)GetValue(DefaultDateTimePartProperty);
            set => SetValue(DefaultDateTimePartProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The button is optional; a template without it still works, leaving only the key to
            // insert.
            if (GetTemplateChild(PART_QuickInsertButton) is Button quickInsertButton)
            {
                quickInsertButton.Click += (sender, args) => InsertDate();
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // No modifier check is made here, so the key inserts even with Ctrl or Shift held.
            // Marking it handled stops the KeyDown that would follow.
            if (e.Key == QuickInsertKey)
            {
                this.InsertDate();
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        private void InsertDate()
        {
            Value = QuickInsertValueProvider();
        }
        /// <summary>
        /// CurrentDateTimePart is read before the base update and written back after it. Whatever
        /// part was selected, minutes for example, stays selected once the new value shows,
        /// including after a quick insert.
        /// </summary>
        protected override void OnValueChanged(DateTime? oldValue, DateTime? newValue)
        {
            var temp = CurrentDateTimePart;

            base.OnValueChanged(oldValue, newValue);

            CurrentDateTimePart = temp;
        }
    }
}
