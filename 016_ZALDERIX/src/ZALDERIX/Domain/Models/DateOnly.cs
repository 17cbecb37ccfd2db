/*
 * Wraps a DateTime that has been cut to its date part. Every instance, whether built from Today,
 * FromDateTime or the explicit cast, passes through the private constructor, which drops the time
 * of day. Because of this, equality, ordering and the hash all work on the calendar day alone.
 * default(DateOnly) holds DateTime.MinValue.
 */
using System;
using System.Globalization;

namespace ZALDERIX.Domain.Models
{
    /// <summary>
    /// A calendar date without a time. <see cref="ToString"/> gives the stored form yyyy-MM-dd,
    /// which <see cref="Parse"/> reads back and which sorts in date order.
    /// </summary>
    public readonly struct DateOnly : IEquatable<DateOnly>, IComparable<DateOnly>, IComparable
    {
        private const string Format = "yyyy-MM-dd";

        private readonly DateTime _date;

        private DateOnly(DateTime dateTime)
        {
            // Date resets the time to midnight: a value at 15:30 and one at 08:00 on the same day
            // become equal.
            _date = dateTime.Date;
        }

        public static DateOnly Today => new DateOnly(DateTime.Today);

        public bool IsWeekend => _date.DayOfWeek == DayOfWeek.Saturday || _date.DayOfWeek == DayOfWeek.Sunday;

        public static DateOnly FromDateTime(DateTime dateTime) => new DateOnly(dateTime);

        public DateTime ToDateTime() => _date;

        /// <summary>
        /// ParseExact with the invariant culture and DateTimeStyles.None accepts only the exact
        /// pattern, with no surrounding white space. Any other text throws FormatException, and a
        /// null string throws ArgumentNullException.
        /// </summary>
        public static DateOnly Parse(string s) => new DateOnly(DateTime.ParseExact(s, Format, CultureInfo.InvariantCulture, DateTimeStyles.None));

        public override string ToString() => _date.ToString(Format, CultureInfo.InvariantCulture);

        public static explicit operator DateOnly(DateTime dateTime) => new DateOnly(dateTime);

        public static explicit operator DateTime(DateOnly date) => date._date;

        public bool Equals(DateOnly other) => _date == other._date;

        public override bool Equals(object obj) => obj is DateOnly other && Equals(other);

        public override int GetHashCode() => _date.GetHashCode();

        public int CompareTo(DateOnly other) => _date.CompareTo(other._date);

        /// <summary>
        /// Compares only against another DateOnly. Any other object, including null, throws
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj) => obj is DateOnly other ? CompareTo(other) : throw new ArgumentException("Argument must be of type DateOnly.", nameof(obj));

        public static bool operator ==(DateOnly a, DateOnly b) => a.Equals(b);

        public static bool operator !=(DateOnly a, DateOnly b) => !a.Equals(b);

        public static bool operator <(DateOnly a, DateOnly b) => a._date < b._date;

        public static bool operator >(DateOnly a, DateOnly b) => a._date > b._date;

        public static bool operator <=(DateOnly a, DateOnly b) => a._date <= b._date;

        public static bool operator >=(DateOnly a, DateOnly b) => a._date >= b._date;
    }
}
