/*
 * Stand-in for the Extended WPF Toolkit's date-time editing (Xceed.Wpf.Toolkit): DateTimePart, and
 * a TextBox-based up-down over DateTime? shared by DateTimePicker and TimePicker. The text follows
 * a .NET date-time pattern; CurrentDateTimePart is the part under the caret (setting it selects
 * that part), and Up/Down step that part, or the first part when the caret is on a separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Xceed.Wpf.Toolkit
{
    public enum DateTimePart
    {
        Day,
        DayName,
        Hour12,
        Hour24,
        Millisecond,
        Minute,
        Month,
        MonthName,
        Other,
        Period,
        Second,
        TimeZone,
        Year
    }

    public abstract class DateTimeUpDownBase : UpDownBase<DateTime>
    {
        /// <summary>The .NET custom date-time pattern the text follows.</summary>
        protected abstract string FormatPattern { get; }

        public DateTimePart CurrentDateTimePart
        {
            get
            {
                var parts = GetParts();
                foreach (var (start, length, part) in parts)
                {
                    if (CaretIndex >= start && CaretIndex <= start + length) return part;
                }
                return parts.Count > 0 ? parts[0].Part : DateTimePart.Other;
            }
            set
            {
                foreach (var (start, length, part) in GetParts())
                {
                    if (part == value)
                    {
                        Select(start, length);
                        return;
                    }
                }
            }
        }

        protected override string ConvertValueToText() => Value?.ToString(FormatPattern, CultureInfo.CurrentCulture) ?? string.Empty;

        protected override DateTime? ConvertTextToValue(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out var value) ? value : Value;
        }

        /// <summary>
        /// Stepping is never clipped to a Minimum or Maximum, because this stub has neither; the
        /// toolkit's DateTimeUpDown keeps Value within those bounds.
        /// </summary>
        protected override DateTime? Step(int direction)
        {
            if (Value is not DateTime value) return DateTime.Now;
            return CurrentDateTimePart switch
            {
                DateTimePart.Year => value.AddYears(direction),
                DateTimePart.Month or DateTimePart.MonthName => value.AddMonths(direction),
                DateTimePart.Hour12 or DateTimePart.Hour24 => value.AddHours(direction),
                DateTimePart.Minute => value.AddMinutes(direction),
                DateTimePart.Second => value.AddSeconds(direction),
                DateTimePart.Millisecond => value.AddMilliseconds(direction),
                DateTimePart.Period => value.AddHours(12 * direction),
                _ => value.AddDays(direction),
            };
        }

        /// <summary>Where each part of the pattern stands in the text shown for the current Value.</summary>
        private List<(int Start, int Length, DateTimePart Part)> GetParts()
        {
            var parts = new List<(int, int, DateTimePart)>();
            if (Value is not DateTime value) return parts;

            var culture = CultureInfo.CurrentCulture;
            var pattern = FormatPattern;
            int position = 0, i = 0;
            while (i < pattern.Length)
            {
                var c = pattern[i];
                if (c == '\'' || c == '"')
                {
                    var end = pattern.IndexOf(c, i + 1);
                    if (end < 0) end = pattern.Length;
                    position += end - i - 1;
                    i = end + 1;
                    continue;
                }
                if (c == '\\')
                {
                    position++;
                    i += 2;
                    continue;
                }

                var j = i;
                while (j < pattern.Length && pattern[j] == c) j++;
                var run = pattern.Substring(i, j - i);
                var part = c switch
                {
                    'y' => DateTimePart.Year,
                    'M' => run.Length > 2 ? DateTimePart.MonthName : DateTimePart.Month,
                    'd' => run.Length > 2 ? DateTimePart.DayName : DateTimePart.Day,
                    'h' => DateTimePart.Hour12,
                    'H' => DateTimePart.Hour24,
                    'm' => DateTimePart.Minute,
                    's' => DateTimePart.Second,
                    'f' or 'F' => DateTimePart.Millisecond,
                    't' => DateTimePart.Period,
                    'z' or 'K' => DateTimePart.TimeZone,
                    _ => DateTimePart.Other,
                };
                var length = c switch
                {
                    '/' => run.Length * culture.DateTimeFormat.DateSeparator.Length,
                    ':' => run.Length * culture.DateTimeFormat.TimeSeparator.Length,
                    _ when part == DateTimePart.Other => run.Length,
                    _ => value.ToString(run.Length == 1 ? "%" + run : run, culture).Length,
                };
                if (part != DateTimePart.Other) parts.Add((position, length, part));
                position += length;
                i = j;
            }
            return parts;
        }
    }
}
