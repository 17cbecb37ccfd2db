/*
 * Date ranges for filtering by date: a custom range of days, and ranges of whole months, quarters
 * and years. Each setter returns a new range; moving one end past the other moves the other end
 * along, so Start never comes after End. Start and End are dates (midnight); End is the last day
 * of the range.
 */
using System;

namespace ZALDERIX.Domain.Models
{
    public readonly record struct DateTimeRange(DateTime Start, DateTime End)
    {
        public DateTimeRange SetStart(DateTime start)
            => new DateTimeRange(start.Date, start.Date > End ? start.Date : End);

        public DateTimeRange SetEnd(DateTime end)
            => new DateTimeRange(end.Date < Start ? end.Date : Start, end.Date);
    }

    public readonly record struct MonthlyDateTimeRange(DateTime Start, DateTime End)
    {
        public static DateTime StartOfMonth(DateTime date) => new DateTime(date.Year, date.Month, 1);

        public static DateTime EndOfMonth(DateTime date) => StartOfMonth(date).AddMonths(1).AddDays(-1);

        public MonthlyDateTimeRange SetStart(DateTime start)
            => new MonthlyDateTimeRange(StartOfMonth(start), EndOfMonth(start) > End ? EndOfMonth(start) : End);

        public MonthlyDateTimeRange SetEnd(DateTime end)
            => new MonthlyDateTimeRange(StartOfMonth(end) < Start ? StartOfMonth(end) : Start, EndOfMonth(end));
    }

    public readonly record struct QuarterlyDateTimeRange(DateTime Start, DateTime End)
    {
        public QuarterlyDateTimeRange SetStart(QuarterYear start)
            => new QuarterlyDateTimeRange(start.StartOfQuarter, start.EndOfQuarter > End ? start.EndOfQuarter : End);

        public QuarterlyDateTimeRange SetEnd(QuarterYear end)
            => new QuarterlyDateTimeRange(end.StartOfQuarter < Start ? end.StartOfQuarter : Start, end.EndOfQuarter);
    }

    public readonly record struct YearlyDateTimeRange(DateTime Start, DateTime End)
    {
        public YearlyDateTimeRange SetStart(DateTime start)
            => new YearlyDateTimeRange(new DateTime(start.Year, 1, 1), new DateTime(start.Year, 12, 31) > End ? new DateTime(start.Year, 12, 31) : End);

        public YearlyDateTimeRange SetEnd(DateTime end)
            => new YearlyDateTimeRange(new DateTime(end.Year, 1, 1) < Start ? new DateTime(end.Year, 1, 1) : Start, new DateTime(end.Year, 12, 31));
    }
}
