/*
 * Keeps an FTREvent's official hours, substitute hours and comment as observable properties that
 * hold its live values. FTREventSnapshot is the immutable form of the same three values:
 * GetSnapshot copies the current values out, and MapFromSnapshot writes a snapshot's values back
 * in. Both hour properties are created with AttendanceCoercers.RoundHours. The live class compares
 * by current values but returns one constant hash. The snapshot compares and hashes its three
 * fields directly.
 */
using System;
using System.Collections.Generic;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Attendance
{
    /// <summary>
    /// Hours recorded for another judge's proceeding on a day (official and substitute), with a
    /// comment. <see cref="FTREventSnapshot"/> is its immutable copy.
    /// </summary>
    public sealed class FTREvent : ReactiveDomainModel, IEquatable<FTREvent>
    {
        public IValueObservable<decimal> OfficialHours { get; }

        public IValueObservable<decimal> SubstituteHours { get; }

        public IValueObservable<string> Comment { get; }

        public FTREvent()
            : this(0, 0, null)
        {
        }

        public FTREvent(decimal officialHours, decimal substituteHours, string comment)
        {
            OfficialHours = ObservableProperty(officialHours, AttendanceCoercers.RoundHours);
            SubstituteHours = ObservableProperty(substituteHours, AttendanceCoercers.RoundHours);
            Comment = ObservableProperty(comment);
        }

        /// <summary>
        /// Comments compare through DomainHelpers.StringEquals, whereas the snapshot compares them
        /// with plain string ==.
        /// </summary>
        public bool Equals(FTREvent other) =>
            other is object &&
            OfficialHours.Value == other.OfficialHours.Value &&
            SubstituteHours.Value == other.SubstituteHours.Value &&
            DomainHelpers.StringEquals(Comment.Value, other.Comment.Value);

        public override bool Equals(object obj) => Equals(obj as FTREvent);

        /// <summary>
        /// The values behind Equals can change after the event is stored in a hash set or
        /// dictionary. A constant hash stays consistent with Equals through such changes, and equal
        /// events always share it.
        /// </summary>
        public override int GetHashCode() => 0;

        public static bool operator ==(FTREvent left, FTREvent right) => EqualityComparer<FTREvent>.Default.Equals(left, right);

        public static bool operator !=(FTREvent left, FTREvent right) => !(left == right);

        /// <summary>
        /// The snapshot holds the values read at this moment, so later edits to this event do not
        /// reach it.
        /// </summary>
        public FTREventSnapshot GetSnapshot() => new FTREventSnapshot(OfficialHours.Value, SubstituteHours.Value, Comment.Value);

        /// <summary>
        /// Sets the three properties in order and returns this same event, so a call can be
        /// chained, e.g. new FTREvent().MapFromSnapshot(s).
        /// </summary>
        public FTREvent MapFromSnapshot(FTREventSnapshot snapshot)
        {
            if (snapshot is null) throw new ArgumentNullException(nameof(snapshot));
            OfficialHours.Value = snapshot.OfficialHours;
            SubstituteHours.Value = snapshot.SubstituteHours;
            Comment.Value = snapshot.Comment;
            return this;
        }
    }

    /// <summary>
    /// Immutable copy of an FTREvent, stored in DaySnapshot. Empty holds zero hours and a null
    /// comment, the same values a new FTREvent() starts with.
    /// </summary>
    public sealed class FTREventSnapshot : IEquatable<FTREventSnapshot>
    {
        public static FTREventSnapshot Empty { get; } = new FTREventSnapshot(0, 0, null);

        public decimal OfficialHours { get; }

        public decimal SubstituteHours { get; }

        public string Comment { get; }

        public FTREventSnapshot(decimal officialHours, decimal substituteHours, string comment)
        {
            OfficialHours = officialHours;
            SubstituteHours = substituteHours;
            Comment = comment;
        }

        /// <summary>
        /// Comments compare with ordinal ==, so a null comment and an empty comment are unequal
        /// here.
        /// </summary>
        public bool Equals(FTREventSnapshot other) =>
            other is object &&
            OfficialHours == other.OfficialHours &&
            SubstituteHours == other.SubstituteHours &&
            Comment == other.Comment;

        public override bool Equals(object obj) => Equals(obj as FTREventSnapshot);

        public override int GetHashCode() => HashCode.Combine(OfficialHours, SubstituteHours, Comment);

        public static bool operator ==(FTREventSnapshot left, FTREventSnapshot right) => EqualityComparer<FTREventSnapshot>.Default.Equals(left, right);

        public static bool operator !=(FTREventSnapshot left, FTREventSnapshot right) => !(left == right);
    }
}
