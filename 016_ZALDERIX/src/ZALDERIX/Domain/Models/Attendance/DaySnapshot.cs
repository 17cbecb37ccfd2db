/*
 * Holds a day's attendance as fixed values that cannot change after construction. The constructor
 * rejects a null for any required part and copies the hearings into a new list, so later changes
 * to the caller's sequence do not show through. Two snapshots are equal only when every field
 * matches and their hearings match in the same order. The hash covers every field except the
 * hearings, so snapshots that are equal still hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.Domain.Models.Attendance
{
    /// <summary>An immutable copy of a day's attendance, the form in which days are saved and loaded.</summary>
    public sealed class DaySnapshot : IEquatable<DaySnapshot>
    {
        public DateOnly Date { get; }
        public bool IsHoliday { get; }
        public decimal HoursClosed { get; }
        public IEnumerable<HearingSnapshot> Hearings { get; }
        public WorkingAttendanceSnapshot WorkingAttendance { get; }
        public FTREventSnapshot FTREvent { get; }
        public string Notes { get; }

        /// <summary>An empty day on <paramref name="date"/>.</summary>
        public DaySnapshot(DateOnly date)
            : this(date, false, 0, Enumerable.Empty<HearingSnapshot>(), WorkingAttendanceSnapshot.Empty, FTREventSnapshot.Empty, null)
        {
        }

        /// <summary>
        /// Hearings, working attendance and the FTREvent part must not be null, and each throws
        /// ArgumentNullException if it is; notes may be null.
        /// </summary>
        public DaySnapshot(DateOnly date, bool isHoliday, decimal hoursClosed, IEnumerable<HearingSnapshot> hearings, WorkingAttendanceSnapshot workingAttendance, FTREventSnapshot ftrEvent, string notes)
        {
            Date = date;
            IsHoliday = isHoliday;
            HoursClosed = hoursClosed;
            // The null-conditional call lets a null sequence reach the ArgumentNullException
            // instead of being stored as null. ToList also runs a lazy sequence once, here, rather
            // than each time the snapshot is read.
            Hearings = hearings?.ToList() ?? throw new ArgumentNullException(nameof(hearings));
            WorkingAttendance = workingAttendance ?? throw new ArgumentNullException(nameof(workingAttendance));
            FTREvent = ftrEvent ?? throw new ArgumentNullException(nameof(ftrEvent));
            Notes = notes;
        }

        /// <summary>
        /// SequenceEqual is order-sensitive, so the same hearings in another order make two
        /// snapshots unequal. Notes use ordinal string ==, so a null note and an empty note differ.
        /// </summary>
        public bool Equals(DaySnapshot other) =>
            other is object &&
            Date == other.Date &&
            IsHoliday == other.IsHoliday &&
            HoursClosed == other.HoursClosed &&
            Hearings.SequenceEqual(other.Hearings) &&
            WorkingAttendance == other.WorkingAttendance &&
            FTREvent == other.FTREvent &&
            Notes == other.Notes;

        public override bool Equals(object obj) => Equals(obj as DaySnapshot);

        public override int GetHashCode() => HashCode.Combine(Date, IsHoliday, HoursClosed, WorkingAttendance, FTREvent, Notes);

        /// <summary>
        /// EqualityComparer.Default makes two nulls equal and a null on one side only unequal,
        /// without calling Equals on a null instance.
        /// </summary>
        public static bool operator ==(DaySnapshot left, DaySnapshot right) => EqualityComparer<DaySnapshot>.Default.Equals(left, right);

        public static bool operator !=(DaySnapshot left, DaySnapshot right) => !(left == right);
    }
}
