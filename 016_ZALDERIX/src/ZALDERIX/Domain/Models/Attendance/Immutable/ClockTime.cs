/*
 * Represents a time of day to the minute, from midnight to 23:59, stored as a TimeSpan. A value
 * can be built from an hour and minute, from minutes since midnight, from the current local or UTC
 * time, or from a TimeSpan. Every path checks the range, so the stored span is never negative and
 * never reaches a full day. Comparison, equality and hashing all use the stored TimeSpan, ToString
 * prints a 12-hour form, and the default struct value is midnight.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ZALDERIX.Domain.Models.Attendance.Immutable
{
    public readonly struct ClockTime : IComparable<ClockTime>, IComparable, IEquatable<ClockTime>
    {
        private readonly TimeSpan _time;

        public int Hour => _time.Hours;

        public int Minute => _time.Minutes;

        /// <summary>
        /// Ranges from 0 to 1439, and the cast is exact because seconds are always zero.
        /// </summary>
        public int TotalMinutes => (int)_time.TotalMinutes;

        public ClockTime(int hour, int minute)
        {
            if (hour < 0 || hour > 23) throw new ArgumentOutOfRangeException(nameof(hour), "Hours must be between 0 and 23 inclusively.");
            if (minute < 0 || minute > 59) throw new ArgumentOutOfRangeException(nameof(minute), "Minutes must be between 0 and 59 inclusively.");

            _time = new TimeSpan(hour, minute, 0);
        }

        /// <summary>
        /// Used by FromTimeSpan; MinuteMax is 1439, the minute that starts at 23:59.
        /// </summary>
        private ClockTime(int minutesSinceMidnight)
        {
            const int MinuteMax = 60 * 24 - 1;

            if (minutesSinceMidnight < 0 || minutesSinceMidnight > MinuteMax) throw new ArgumentOutOfRangeException("minutesSinceMidnight", "Minutes since midnight must be between 0 and " + MinuteMax.ToString() + " inclusively.");

            _time = new TimeSpan(0, minutesSinceMidnight, 0);
        }

        /// <summary>
        /// Reads the local clock and drops seconds, so two reads within the same minute compare
        /// equal.
        /// </summary>
        public static ClockTime Now
        {
            get
            {
                DateTime now = DateTime.Now;
                return new ClockTime(now.Hour, now.Minute);
            }
        }

        public static ClockTime NowUtc
        {
            get
            {
                DateTime now = DateTime.UtcNow;
                return new ClockTime(now.Hour, now.Minute);
            }
        }

        public override string ToString()
        {
            // Maps hour 0 to 12 for midnight and noon: 0:05 prints 12:05 AM, 12:00 prints 12:00 PM
            // and 13:30 prints 1:30 PM.
            int h = Hour % 12;
            h = h == 0 ? 12 : h;

            return String.Format("{0}:{1:00} ", h, Minute) + (Hour < 12 ? "AM" : "PM");
        }

        public int CompareTo(ClockTime other)
        {
            return _time.CompareTo(other._time);
        }

        public static bool operator <(ClockTime left, ClockTime right)
        {
            return left.CompareTo(right) < 0;
        }

        public static bool operator <=(ClockTime left, ClockTime right)
        {
            return left.CompareTo(right) <= 0;
        }

        public static bool operator >(ClockTime left, ClockTime right)
        {
            return left.CompareTo(right) > 0;
        }

        public static bool operator >=(ClockTime left, ClockTime right)
        {
            return left.CompareTo(right) >= 0;
        }

        /// <summary>
        /// Always returns a non-negative span and does not wrap past midnight, so 23:00 and 1:00
        /// give 22 hours, not 2.
        /// </summary>
        public TimeSpan Difference(ClockTime other)
        {
            var max = this > other ? this : other;
            var min = this < other ? this : other;

            return max._time - min._time;
        }

        /// <summary>
        /// A null or non-ClockTime argument throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            ClockTime other;
            if (obj is ClockTime) other = (ClockTime)obj;
            else throw new ArgumentException("Argument must be of type ClockTime.");

            return this.CompareTo(other);
        }

        public static explicit operator TimeSpan (ClockTime ct)
        {
            return ct.ToTimeSpan();
        }

        public static explicit operator ClockTime (TimeSpan ts)
        {
            return ClockTime.FromTimeSpan(ts);
        }

        public TimeSpan ToTimeSpan()
        {
            return _time;
        }

        /// <summary>
        /// Truncates to whole minutes, so 90.5 minutes gives 1:30 AM. A span of a full day or more,
        /// or of a minute or more below zero, throws ArgumentOutOfRangeException.
        /// </summary>
        public static ClockTime FromTimeSpan(TimeSpan ts)
        {
            return new ClockTime((int)ts.TotalMinutes);
        }

        private bool PrintMembers(StringBuilder builder)
        {
            builder.Append("Hour = ");
            builder.Append(Hour.ToString());

            builder.Append(", Minute = ");
            builder.Append(Minute.ToString());

            builder.Append(", TotalMinutes = ");
            builder.Append(TotalMinutes.ToString());
            return true;
        }

        public static bool operator !=(ClockTime left, ClockTime right) => !(left == right);

        public static bool operator ==(ClockTime left, ClockTime right) => left.Equals(right);

        public override int GetHashCode() => EqualityComparer<TimeSpan>.Default.GetHashCode(_time);

        public override bool Equals(object obj) => obj is ClockTime time && Equals(time);

        public bool Equals(ClockTime other) => EqualityComparer<TimeSpan>.Default.Equals(_time, other._time);
    }
}
