/*
 * Holds one block of leave as editable observable values (hours, a leave kind and a free-text
 * note) with a matching immutable LeaveSnapshot for saving and restoring. GetSnapshot copies the
 * current values out, and MapFromSnapshot writes them back into the same instance, so subscribers
 * to the observables stay attached. Both classes set the kind to None whenever hours are not above
 * zero. They apply that rule only when an instance is built or mapped, not when Hours changes
 * later.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class Leave : ReactiveDomainModel, IEquatable<Leave>
    {
        public IValueObservable<decimal> Hours { get; }

        public IValueObservable<LeaveKind> LeaveType { get; }

        public IValueObservable<string?> OtherDescription { get; }

        public Leave()
            : this(0, 0)
        {
        }

        public Leave(decimal hours, LeaveKind leaveType)
            : this(hours, leaveType, null)
        {
        }

        public Leave(decimal hours, LeaveKind leaveType, string? otherDescription)
        {
            Hours = ObservableProperty(hours, AttendanceCoercers.RoundHours);
            // The kind is kept only for positive hours, and the test uses the hours as passed in,
            // before RoundHours coerces them; new Leave(0, kind) and a negative hour value both
            // store None.
            LeaveType = ObservableProperty(hours > 0 ? leaveType : LeaveKind.None);
            OtherDescription = ObservableProperty(otherDescription, Coercers.TrimString);
        }

        public bool Equals(Leave? other) =>
            other is object &&
            Hours.Value == other.Hours.Value &&
            LeaveType.Value == other.LeaveType.Value &&
            DomainHelpers.StringEquals(OtherDescription.Value, other.OtherDescription.Value);

        public override bool Equals(object? obj) =>
            obj is Leave t && Equals(t);

        /// <summary>
        /// Every instance hashes to the same value, which stays consistent with Equals even after
        /// the observable values change; hashed collections then rely on Equals for every
        /// comparison.
        /// </summary>
        public override int GetHashCode() =>
            0;

        public static bool operator ==(Leave? a, Leave? b) =>
            EqualityComparer<Leave?>.Default.Equals(a, b);

        public static bool operator !=(Leave? a, Leave? b) =>
            !(a == b);

        /// <summary>
        /// Sums the hours but keeps only a's kind and note, so 2 hours of one kind plus 3 of
        /// another gives 5 hours of the first kind. If a has 0 hours, its kind is None, so 0 plus 3
        /// hours gives 3 hours of None.
        /// </summary>
        public static Leave Add(Leave a, Leave b)
        {
            if (a is null) throw new ArgumentNullException(nameof(a));
            if (b is null) throw new ArgumentNullException(nameof(b));
            return new Leave(a.Hours.Value + b.Hours.Value, a.LeaveType.Value, a.OtherDescription.Value);
        }

        public static Leave operator +(Leave a, Leave b) => Add(a, b);

        public override string ToString() =>
            $"{LeaveType} {Hours}, Description='{OtherDescription}'";

        /// <summary>
        /// Clear sets the note to an empty string, not to the null that the default constructor
        /// starts with.
        /// </summary>
        public void Clear()
        {
            Hours.Value = 0;
            LeaveType.Value = LeaveKind.None;
            OtherDescription.Value = string.Empty;
        }

        public LeaveSnapshot GetSnapshot() =>
            new LeaveSnapshot(Hours.Value, LeaveType.Value, OtherDescription.Value);

        public Leave MapFromSnapshot(LeaveSnapshot l)
        {
            if (l is null) throw new ArgumentNullException(nameof(l));
            Hours.Value = l.Hours;
            // Decides whether the kind survives from the snapshot's own hours, not from the
            // coerced Hours.Value just written.
            LeaveType.Value = l.Hours > 0 ? l.LeaveType : LeaveKind.None;
            OtherDescription.Value = l.OtherDescription;
            return this;
        }
    }

    public sealed class LeaveSnapshot : IEquatable<LeaveSnapshot>
    {
        public decimal Hours { get; }

        public LeaveKind LeaveType { get; }

        public string? OtherDescription { get; }

        public LeaveSnapshot(decimal hours, LeaveKind leaveType, string? otherDescription)
        {
            Hours = hours;
            LeaveType = hours > 0 ? leaveType : LeaveKind.None;
            OtherDescription = otherDescription;
        }

        /// <summary>
        /// Compares the note with string ==, an ordinal, case-sensitive test, unlike Leave.Equals,
        /// which goes through DomainHelpers.StringEquals.
        /// </summary>
        public bool Equals(LeaveSnapshot other) =>
            other is object &&
            Hours == other.Hours &&
            LeaveType == other.LeaveType &&
            OtherDescription == other.OtherDescription;

        public override bool Equals(object? obj) =>
            obj is LeaveSnapshot t && Equals(t);

        /// <summary>
        /// Combines the same three fields that Equals compares, so equal snapshots hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -1797773963;
            hashCode = hashCode * -1521134295 + Hours.GetHashCode();
            hashCode = hashCode * -1521134295 + LeaveType.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(OtherDescription);
            return hashCode;
        }

        public static bool operator ==(LeaveSnapshot? left, LeaveSnapshot? right) =>
            EqualityComparer<LeaveSnapshot>.Default.Equals(left, right);

        public static bool operator !=(LeaveSnapshot? left, LeaveSnapshot? right) => !(left == right);
    }
}
