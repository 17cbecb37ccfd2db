/*
 * Records travel as observable hours and miles, with hours coerced by
 * AttendanceCoercers.RoundHours and miles by Coercers.PositiveOrZeroDecimal. TravelSnapshot is the
 * immutable copy used for saving and loading. Values leave through GetSnapshot and return through
 * MapFromSnapshot, which writes into the existing observables rather than replacing the object.
 * That keeps subscribers attached, including the total that WorkingAttendance builds over Hours.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class Travel : ReactiveDomainModel, IEquatable<Travel>
    {
        public IValueObservable<decimal> Hours { get; }

        public IValueObservable<decimal> Miles { get; }

        public Travel()
            : this(0, 0)
        {
        }

        public Travel(decimal hours, decimal miles)
        {
            Hours = ObservableProperty(hours, AttendanceCoercers.RoundHours);
            Miles = ObservableProperty(miles, Coercers.PositiveOrZeroDecimal);
        }

        public bool Equals(Travel? other) =>
            other is object &&
            Hours.Value == other.Hours.Value &&
            Miles.Value == other.Miles.Value;

        public override bool Equals(object? obj) =>
            Equals(obj as Travel);

        /// <summary>
        /// A constant hash stays consistent with Equals while hours and miles change.
        /// </summary>
        public override int GetHashCode() =>
            0;

        public static bool operator ==(Travel? a, Travel? b) =>
            EqualityComparer<Travel?>.Default.Equals(a, b);

        public static bool operator !=(Travel? a, Travel? b) =>
            !(a == b);

        /// <summary>
        /// Adds hours and miles separately, and the new Travel's constructor coerces the summed
        /// hours again. Decimal addition throws OverflowException rather than wrapping if a sum
        /// leaves decimal's range.
        /// </summary>
        public static Travel Add(Travel a, Travel b)
        {
            if (a is null) throw new ArgumentNullException(nameof(a));
            if (b is null) throw new ArgumentNullException(nameof(b));
            return new Travel(a.Hours.Value + b.Hours.Value, a.Miles.Value + b.Miles.Value);
        }

        public static Travel operator +(Travel a, Travel b) => Add(a, b);

        public override string ToString() => $"Hours={Hours}, Miles={Miles}";

        /// <summary>
        /// Writes zero through each observable, so subscribers are notified and a WorkingAttendance
        /// total drops by the travel hours.
        /// </summary>
        public void Clear()
        {
            Hours.Value = 0;
            Miles.Value = 0;
        }

        public TravelSnapshot GetSnapshot() =>
            new TravelSnapshot(Hours.Value, Miles.Value);

        /// <summary>
        /// Writes hours before miles; both values go through the same coercers as in the
        /// constructor.
        /// </summary>
        public Travel MapFromSnapshot(TravelSnapshot t)
        {
            if (t is null) throw new ArgumentNullException(nameof(t));
            Hours.Value = t.Hours;
            Miles.Value = t.Miles;
            return this;
        }
    }

    public sealed class TravelSnapshot : IEquatable<TravelSnapshot>
    {
        public decimal Hours { get; }

        public decimal Miles { get; }

        /// <summary>
        /// Stores the values unchanged; coercion happens only when they are mapped into a Travel.
        /// </summary>
        public TravelSnapshot(decimal hours, decimal miles)
        {
            Hours = hours;
            Miles = miles;
        }

        public bool Equals(TravelSnapshot other) =>
            other is object &&
            Hours == other.Hours &&
            Miles == other.Miles;

        public override bool Equals(object? obj) =>
            Equals(obj as TravelSnapshot);

        public override int GetHashCode()
        {
            int hashCode = 1201432565;
            hashCode = hashCode * -1521134295 + Hours.GetHashCode();
            hashCode = hashCode * -1521134295 + Miles.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(TravelSnapshot? left, TravelSnapshot? right) =>
            EqualityComparer<TravelSnapshot>.Default.Equals(left, right);

        public static bool operator !=(TravelSnapshot? left, TravelSnapshot? right) => !(left == right);
    }
}
