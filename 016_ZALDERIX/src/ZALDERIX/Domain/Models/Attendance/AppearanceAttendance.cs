/*
 * Holds court appearance time as three reactive categories (judge, magistrate and other), each an
 * observable with a current Value, plus a Total that re-sums the three whenever any of them emits.
 * The two convenience constructors wrap plain JudgeAttendance values in single-value observables
 * and pass them to the observable constructor, which is the only place Total is wired. Equality,
 * addition and MapToSnapshot all read the current Values at the moment of the call, so their
 * results are fixed and do not follow later emissions.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class AppearanceAttendance : ReactiveDomainModel, IEquatable<AppearanceAttendance>
    {
        public IReadOnlyValueObservable<JudgeAttendance> Judge { get; }
        public IReadOnlyValueObservable<JudgeAttendance> Magistrate { get; }
        public IReadOnlyValueObservable<JudgeAttendance> Other { get; }
        public IReadOnlyValueObservable<decimal> Total { get; }


        public AppearanceAttendance()
            : this(new JudgeAttendance(), new JudgeAttendance(), new JudgeAttendance())
        { }

        public AppearanceAttendance(JudgeAttendance judge,
            JudgeAttendance magistrate, JudgeAttendance other)
                : this(Observable.Return(judge).ToCached(),
                    Observable.Return(magistrate).ToCached(),
                    Observable.Return(other).ToCached())
        { }

        public AppearanceAttendance(IReadOnlyValueObservable<JudgeAttendance> judge,
            IReadOnlyValueObservable<JudgeAttendance> magistrate,
            IReadOnlyValueObservable<JudgeAttendance> other)
        {
            Judge = judge;
            Magistrate = magistrate;
            Other = other;
            // CombineLatest emits only after all three sources have emitted once, then again on
            // every later emission; for example judge 2, magistrate 1.5 and other 0 give 3.5.
            Total = Observable.CombineLatest(Judge, Magistrate, Other,
                (j, m, o) => j.Total + m.Total + o.Total).ToCached();
        }

        public bool Equals(AppearanceAttendance other)
        {
            if (other != null)
            {
                // Compares the current Values category by category with JudgeAttendance's ==
                // operator; a null argument is never equal.
                return this.Judge.Value == other.Judge.Value &&
                    this.Magistrate.Value == other.Magistrate.Value &&
                    this.Other.Value == other.Other.Value;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AppearanceAttendance);
        }

        public override int GetHashCode()
        {
            // Equal objects always share this constant hash, so it stays consistent with Equals
            // even as the observed values change.
            return 0;
        }

        public static bool operator ==(AppearanceAttendance left, AppearanceAttendance right)
        {
            // EqualityComparer.Default treats two nulls as equal and one null as unequal, and
            // otherwise calls Equals(AppearanceAttendance).
            return EqualityComparer<AppearanceAttendance>.Default.Equals(left, right);
        }

        public static bool operator !=(AppearanceAttendance left, AppearanceAttendance right)
        {
            return !(left == right);
        }

        public static AppearanceAttendance Add(AppearanceAttendance left, AppearanceAttendance right)
        {
            if (left == null) 
                throw new ArgumentNullException(nameof(left));
            if (right == null) 
                throw new ArgumentNullException(nameof(right));

            // Sums each category pairwise with JudgeAttendance's + operator on the current Values,
            // and the new record wraps those sums in single-value observables, so it does not
            // track later changes to either operand.
            return new AppearanceAttendance(
                left.Judge.Value + right.Judge.Value,
                left.Magistrate.Value + right.Magistrate.Value,
                left.Other.Value + right.Other.Value);
        }

        public static AppearanceAttendance operator +(AppearanceAttendance left, AppearanceAttendance right)
        {
            return Add(left, right);
        }

        public override string ToString()
        {
            return $"Judge={Judge}, Magistrate={Magistrate}, Other={Other}";
        }

        public AppearanceAttendanceSnapshot MapToSnapshot()
        {
            // The judge value fills the snapshot's District slot.
            return new AppearanceAttendanceSnapshot(
                Judge.Value, Magistrate.Value, Other.Value);
        }
    }
}
