/*
 * Stand-ins for the Extended WPF Toolkit's DateTimePicker and TimePicker (Xceed.Wpf.Toolkit), on
 * the TextBox-based DateTimeUpDownBase. The DateTimePicker shows the short date and time and opens
 * a WPF Calendar in a popup on Alt+Down or F4; picking a day keeps the time of day. The TimePicker
 * shows the short time, and typed times keep the date of the current Value (today when empty).
 */
using System;
using System.Globalization;
using Calendar = System.Windows.Controls.Calendar;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public class DateTimePicker : DateTimeUpDownBase
    {
        private readonly Popup _calendarPopup;
        private readonly Calendar _calendar = new Calendar();

        public DateTimePicker()
        {
            _calendarPopup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false, Child = _calendar };
            _calendar.SelectedDatesChanged += (sender, args) =>
            {
                if (_calendarPopup.IsOpen && _calendar.SelectedDate is DateTime date)
                {
                    Value = date.Date + (Value?.TimeOfDay ?? TimeSpan.Zero);
                    _calendarPopup.IsOpen = false;
                    Focus();
                }
            };
        }

        protected override string FormatPattern =>
            CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            var key = e.Key == Key.System ? e.SystemKey : e.Key;
            if (key == Key.F4 || (key == Key.Down && Keyboard.Modifiers == ModifierKeys.Alt))
            {
                _calendar.DisplayDate = Value ?? DateTime.Today;
                _calendar.SelectedDate = Value?.Date;
                _calendarPopup.IsOpen = !_calendarPopup.IsOpen;
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }
    }

    public class TimePicker : DateTimeUpDownBase
    {
        protected override string FormatPattern => CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

        protected override DateTime? ConvertTextToValue(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out var time)
                ? (Value?.Date ?? DateTime.Today) + time.TimeOfDay
                : Value;
        }
    }
}
