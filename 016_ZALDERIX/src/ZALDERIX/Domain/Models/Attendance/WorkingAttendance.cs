/*
 * Models one working day's attendance: two administrative hour buckets, salaried and non-salaried
 * hours, plus a Travel and a Leave, all held as observable values. Total is derived by combining
 * the four hour observables with the travel and leave hour observables, so a write to any of them
 * recomputes it. Clear and MapFromSnapshot work through these same observables, while Add builds a
 * fresh instance. WorkingAttendanceSnapshot is the immutable copy used to save and restore the
 * whole set, including nested travel and leave snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Attendance
{
    /// <summary>Attendance within the working day.</summary>
    public sealed class WorkingAttendance : ReactiveDomainModel, IEquatable<WorkingAttendance>
    {
        public IValueObservable<decimal> AdminA { get; }

        public IValueObservable<decimal> AdminB { get; }

        public IValueObservable<decimal> NonSalary { get; }

        public IValueObservable<decimal> Salary { get; }

        /// <summary>
        /// Kept for the object's lifetime because Total is subscribed to this instance's Hours; it
        /// is updated in place and never swapped out.
        /// </summary>
        public Travel TravelAttendance { get; }

        public Leave LeaveAttendance { get; }

        public IReadOnlyValueObservable<decimal> Total { get; }

        public WorkingAttendance()
            : this(0, 0, 0, 0, new Travel(), new Leave())
        {
        }

        /// <summary>
        /// The parameter order is salary then nonSalary, the reverse of WorkingAttendanceSnapshot's
        /// constructor. The Travel and Leave passed in are stored, not copied, so giving the same
        /// instance to two attendances lets both totals follow its hours.
        /// </summary>
        public WorkingAttendance(decimal adminA, decimal adminB, decimal salary, decimal nonSalary, Travel travelAttendance, Leave leaveAttendance)
        {
            AdminA = ObservableProperty(adminA, AttendanceCoercers.RoundHours);
            AdminB = ObservableProperty(adminB, AttendanceCoercers.RoundHours);
            Salary = ObservableProperty(salary, AttendanceCoercers.RoundHours);
            NonSalary = ObservableProperty(nonSalary, AttendanceCoercers.RoundHours);
            TravelAttendance = travelAttendance ?? throw new ArgumentNullException(nameof(travelAttendance));
            LeaveAttendance = leaveAttendance ?? throw new ArgumentNullException(nameof(leaveAttendance));

            // CombineLatest takes the latest value of each of the six hour streams, and Select
            // sums them. AdminA 1, AdminB 0.5, Salary 6, NonSalary 0, travel 1.25 and leave 0
            // total 8.75. Travel miles never enter the total.
            Total = System.Reactive.Linq.Observable.CombineLatest<decimal>(AdminA, AdminB, Salary, NonSalary, TravelAttendance.Hours, LeaveAttendance.Hours)
                .Select(hours => hours.Sum())
                .ToCached();
        }

        /// <summary>
        /// Travel and leave are compared with their == operators, which compare values rather than
        /// references.
        /// </summary>
        public bool Equals(WorkingAttendance? other) =>
            other is object &&
            AdminA.Value == other.AdminA.Value &&
            AdminB.Value == other.AdminB.Value &&
            NonSalary.Value == other.NonSalary.Value &&
            Salary.Value == other.Salary.Value &&
            TravelAttendance == other.TravelAttendance &&
            LeaveAttendance == other.LeaveAttendance;

        public override bool Equals(object? obj) =>
            Equals(obj as WorkingAttendance);

        public override int GetHashCode()
        {
            return 0;
        }

        public static bool operator ==(WorkingAttendance? left, WorkingAttendance? right) =>
            EqualityComparer<WorkingAttendance>.Default.Equals(left, right);

        public static bool operator !=(WorkingAttendance? left, WorkingAttendance? right) => !(left == right);

        /// <summary>
        /// Sums each hour field and combines travel and leave through their + operators, so miles
        /// are added and leave keeps left's kind and note. The result is a new instance with its
        /// own Total.
        /// </summary>
        public static WorkingAttendance Add(WorkingAttendance left, WorkingAttendance right)
        {
            if (left is null) throw new ArgumentNullException(nameof(left));
            if (right is null) throw new ArgumentNullException(nameof(right));

            return new WorkingAttendance(
                left.AdminA.Value + right.AdminA.Value,
                left.AdminB.Value + right.AdminB.Value,
                left.Salary.Value + right.Salary.Value,
                left.NonSalary.Value + right.NonSalary.Value,
                left.TravelAttendance + right.TravelAttendance,
                left.LeaveAttendance + right.LeaveAttendance
            );
        }

        public static WorkingAttendance operator +(WorkingAttendance left, WorkingAttendance right) =>
            Add(left, right);

        /// <summary>
        /// Total follows each of these writes in turn, not once at the end, because each write
        /// changes one of its sources.
        /// </summary>
        public void Clear()
        {
            AdminA.Value = 0;
            AdminB.Value = 0;
            NonSalary.Value = 0;
            Salary.Value = 0;
            TravelAttendance.Clear();
            LeaveAttendance.Clear();
        }

        /// <summary>
        /// The arguments follow the snapshot's order, with NonSalary before Salary, which differs
        /// from this class's constructor.
        /// </summary>
        public WorkingAttendanceSnapshot GetSnapshot() =>
            new WorkingAttendanceSnapshot(
                AdminA.Value,
                AdminB.Value,
                NonSalary.Value,
                Salary.Value,
                TravelAttendance.GetSnapshot(),
                LeaveAttendance.GetSnapshot()
            );

        /// <summary>
        /// Writes into the existing child objects instead of replacing them, which keeps Total
        /// wired to their Hours.
        /// </summary>
        public WorkingAttendance MapFromSnapshot(WorkingAttendanceSnapshot wa)
        {
            if (wa is null) throw new ArgumentNullException(nameof(wa));
            AdminA.Value = wa.AdminA;
            AdminB.Value = wa.AdminB;
            Salary.Value = wa.Salary;
            NonSalary.Value = wa.NonSalary;
            TravelAttendance.MapFromSnapshot(wa.TravelAttendance);
            LeaveAttendance.MapFromSnapshot(wa.LeaveAttendance);
            return this;
        }
    }

    public sealed class WorkingAttendanceSnapshot : IEquatable<WorkingAttendanceSnapshot>
    {
        /// <summary>
        /// A shared all-zero snapshot with no travel and no leave; it has no setters, so one
        /// instance serves every caller.
        /// </summary>
        public static WorkingAttendanceSnapshot Empty { get; } = new WorkingAttendanceSnapshot(0, 0, 0, 0, new TravelSnapshot(0, 0), new LeaveSnapshot(0, LeaveKind.None, null));

        public decimal AdminA { get; }

        public decimal AdminB { get; }

        public decimal NonSalary { get; }

        public decimal Salary { get; }

        public TravelSnapshot TravelAttendance { get; }

        public LeaveSnapshot LeaveAttendance { get; }

        /// <summary>
        /// Both nested snapshots are required, and null throws here, so Equals and GetHashCode
        /// always find them set.
        /// </summary>
        public WorkingAttendanceSnapshot(decimal adminA, decimal adminB, decimal nonSalary, decimal salary, TravelSnapshot travelAttendance, LeaveSnapshot leaveAttendance)
        {
            AdminA = adminA;
            AdminB = adminB;
            NonSalary = nonSalary;
            Salary = salary;
            TravelAttendance = travelAttendance ?? throw new ArgumentNullException(nameof(travelAttendance));
            LeaveAttendance = leaveAttendance ?? throw new ArgumentNullException(nameof(leaveAttendance));
        }

        public bool Equals(WorkingAttendanceSnapshot? other) =>
            other is object &&
            AdminA == other.AdminA &&
            AdminB == other.AdminB &&
            NonSalary == other.NonSalary &&
            Salary == other.Salary &&
            TravelAttendance == other.TravelAttendance &&
            LeaveAttendance == other.LeaveAttendance;

        public override bool Equals(object? obj) =>
            Equals(obj as WorkingAttendanceSnapshot);

        public override int GetHashCode()
        {
            int hashCode = -1877324565;
            hashCode = hashCode * -1521134295 + AdminA.GetHashCode();
            hashCode = hashCode * -1521134295 + AdminB.GetHashCode();
            hashCode = hashCode * -1521134295 + NonSalary.GetHashCode();
            hashCode = hashCode * -1521134295 + Salary.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<TravelSnapshot>.Default.GetHashCode(TravelAttendance);
            hashCode = hashCode * -1521134295 + EqualityComparer<LeaveSnapshot>.Default.GetHashCode(LeaveAttendance);
            return hashCode;
        }

        public static bool operator ==(WorkingAttendanceSnapshot? left, WorkingAttendanceSnapshot? right) =>
            EqualityComparer<WorkingAttendanceSnapshot>.Default.Equals(left, right);

        public static bool operator !=(WorkingAttendanceSnapshot? left, WorkingAttendanceSnapshot? right) => !(left == right);
    }
}
