/*
 * Represents a calendar quarter of a year. It is derived from a date as (month − 1) / 3 + 1, so
 * August, month 8, gives quarter 3, and it converts back to the quarter's first and last days.
 * Moving by quarters goes through dates, so a move past a year boundary carries into the year.
 */
using System;

namespace ZALDERIX.Domain.Models
{
    /// <summary>A calendar quarter of a given year.</summary>
    public readonly struct QuarterYear : IEquatable<QuarterYear>
    {
        /// <summary>
        /// StartOfQuarter treats Quarter as 1 to 4; any other value gives a month outside 1 to 12,
        /// and DateTime then throws.
        /// </summary>
        public Quarter Quarter { get; }

        public int Year { get; }

        public QuarterYear(Quarter quarter, int year)
        {
            Quarter = quarter;
            Year = year;
        }

        /// <summary>The quarter that <paramref name="date"/> falls in.</summary>
        public QuarterYear(DateTime date)
            : this((Quarter)((date.Month - 1) / 3 + 1), date.Year)
        {
        }

        public static QuarterYear Now => new QuarterYear(DateTime.Today);

        /// <summary>The first day of the quarter.</summary>
        public DateTime StartOfQuarter => new DateTime(Year, ((int)Quarter - 1) * 3 + 1, 1);

        /// <summary>The last day of the quarter.</summary>
        public DateTime EndOfQuarter => StartOfQuarter.AddMonths(3).AddDays(-1);

        /// <summary>
        /// Example: the fourth quarter plus one starts three months after its first day, in January
        /// of the next year, and so gives that year's first quarter.
        /// </summary>
        public QuarterYear AddQuarters(int quarters) => new QuarterYear(StartOfQuarter.AddMonths(3 * quarters));

        public bool Equals(QuarterYear other) => Quarter == other.Quarter && Year == other.Year;

        public override bool Equals(object obj) => obj is QuarterYear other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Quarter, Year);

        public static bool operator ==(QuarterYear left, QuarterYear right) => left.Equals(right);

        public static bool operator !=(QuarterYear left, QuarterYear right) => !left.Equals(right);
    }
}
