/*
 * Pairs a working time record with an appearance time record and exposes their combined Total as
 * an observable that re-sums whenever either part's Total emits. Both parts are required, and the
 * default constructor builds both of them empty. Equality defers to each part's == operator.
 * Addition builds a new record from the per-part Add methods, so the sum reflects the values those
 * methods read at the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class AttendanceHours : ReactiveDomainModel, IEquatable<AttendanceHours>
    {
        public WorkingAttendance WorkingAttendance { get; }
        public AppearanceAttendance AppearanceAttendance { get; }
        public IReadOnlyValueObservable<decimal> Total { get; }

        public AttendanceHours()
            : this(new WorkingAttendance(), new AppearanceAttendance())
        { }

        public AttendanceHours(WorkingAttendance workingAttendance, AppearanceAttendance appearanceAttendance)
        {
            // Both parts are checked before Total is wired, since CombineLatest reads their Total
            // members and would otherwise fail with a null reference.
            this.WorkingAttendance = workingAttendance ?? throw new ArgumentNullException(nameof(workingAttendance));
            this.AppearanceAttendance = appearanceAttendance ?? throw new ArgumentNullException(nameof(appearanceAttendance));
            // Emits nothing until both part totals have emitted; for example working 6 and
            // appearance 1.5 give 7.5.
            Total = Observable
                .CombineLatest(WorkingAttendance.Total, AppearanceAttendance.Total,
                    (a, b) => (a + b)).ToCached();
        }

        public bool Equals(AttendanceHours other)
        {
            if (other != null)
            {
                // For AppearanceAttendance this compares the current Values, so the result can
                // change as the observed values change.
                return this.WorkingAttendance == other.WorkingAttendance &&
                    this.AppearanceAttendance == other.AppearanceAttendance;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AttendanceHours);
        }

        public override int GetHashCode()
        {
            // Equal objects always share this constant hash, whatever their parts currently hold.
            return 0;
        }

        public static bool operator ==(AttendanceHours left, AttendanceHours right)
        {
            return EqualityComparer<AttendanceHours>.Default.Equals(left, right);
        }

        public static bool operator !=(AttendanceHours left, AttendanceHours right)
        {
            return !(left == right);
        }

        public static AttendanceHours Add(AttendanceHours left, AttendanceHours right)
        {
            if (left == null) 
                throw new ArgumentNullException(nameof(left));
            if (right == null) 
                throw new ArgumentNullException(nameof(right));

            // Each component's Add does its own null checks and summing; the appearance part is
            // summed from its current Values at this moment.
            return new AttendanceHours(
                WorkingAttendance.Add(left.WorkingAttendance, right.WorkingAttendance),
                AppearanceAttendance.Add(left.AppearanceAttendance, right.AppearanceAttendance));
        }

        public static AttendanceHours operator +(AttendanceHours left, AttendanceHours right)
        {
            return Add(left, right);
        }
    }
}
