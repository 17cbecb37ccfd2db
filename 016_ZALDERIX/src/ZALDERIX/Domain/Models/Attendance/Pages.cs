/*
 * Counts ordinary and realtime transcript pages as editable observable integers, with an immutable
 * PagesSnapshot to save and restore them. Both counts pass through Coercers.PositiveOrZeroInt32,
 * both in the constructor and on every later write. GetSnapshot copies the counts out, and
 * MapFromSnapshot writes them back into the same instance, so anything subscribed to Ordinary or
 * Realtime keeps receiving changes.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class Pages : ReactiveDomainModel, IEquatable<Pages>
    {
        public IValueObservable<int> Ordinary { get; }

        public IValueObservable<int> Realtime { get; }

        public Pages()
            : this(0, 0)
        {
        }

        public Pages(int ordinary, int realtime)
        {
            Ordinary = ObservableProperty(ordinary, Coercers.PositiveOrZeroInt32);
            Realtime = ObservableProperty(realtime, Coercers.PositiveOrZeroInt32);
        }

        public bool Equals(Pages? other) =>
            other is object && Ordinary.Value == other.Ordinary.Value && Realtime.Value == other.Realtime.Value;

        public override bool Equals(object? obj) =>
            Equals(obj as Pages);

        /// <summary>
        /// A constant hash keeps hashing consistent with Equals even though both counts can change
        /// after the object is stored.
        /// </summary>
        public override int GetHashCode() =>
            0;

        public static bool operator ==(Pages a, Pages b) =>
            EqualityComparer<Pages>.Default.Equals(a, b);

        public static bool operator !=(Pages a, Pages b) =>
            !(a == b);

        /// <summary>
        /// Adds each count separately into a new Pages: 10 ordinary and 2 realtime plus 5 and 0
        /// gives 15 and 2. The sums are taken from the already coerced observables and are coerced
        /// once more by the constructor.
        /// </summary>
        public static Pages Add(Pages a, Pages b)
        {
            if (a is null) throw new ArgumentNullException(nameof(a));
            if (b is null) throw new ArgumentNullException(nameof(b));
            return new Pages(a.Ordinary.Value + b.Ordinary.Value, a.Realtime.Value + b.Realtime.Value);
        }

        public static Pages operator +(Pages a, Pages b) => Add(a, b);

        public override string ToString() =>
            $"Ordinary={Ordinary.Value}, Realtime={Realtime.Value}";

        public PagesSnapshot GetSnapshot() =>
            new PagesSnapshot(Ordinary.Value, Realtime.Value);

        /// <summary>
        /// Writes Ordinary before Realtime and returns this, so a new Pages can be loaded in one
        /// expression.
        /// </summary>
        public Pages MapFromSnapshot(PagesSnapshot pagesSnapshot)
        {
            if (pagesSnapshot is null) throw new ArgumentNullException(nameof(pagesSnapshot));
            Ordinary.Value = pagesSnapshot.Ordinary;
            Realtime.Value = pagesSnapshot.Realtime;
            return this;
        }
    }

    public sealed class PagesSnapshot : IEquatable<PagesSnapshot>
    {
        /// <summary>
        /// A shared zero-page snapshot; it can be reused because snapshots have no setters.
        /// </summary>
        public static PagesSnapshot Empty { get; } = new PagesSnapshot(0, 0);

        public int Ordinary { get; }

        public int Realtime { get; }

        /// <summary>
        /// Stores the counts exactly as given; they pass through the coercer only when mapped into
        /// a Pages.
        /// </summary>
        public PagesSnapshot(int ordinary, int realtime)
        {
            Ordinary = ordinary;
            Realtime = realtime;
        }

        public bool Equals(PagesSnapshot? other) =>
            other is object && Ordinary == other.Ordinary && Realtime == other.Realtime;

        public override bool Equals(object? obj) => Equals(obj as PagesSnapshot);

        public override int GetHashCode()
        {
            int hashCode = 16302663;
            hashCode = hashCode * -1521134295 + Ordinary.GetHashCode();
            hashCode = hashCode * -1521134295 + Realtime.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(PagesSnapshot? left, PagesSnapshot? right) =>
            EqualityComparer<PagesSnapshot>.Default.Equals(left, right);

        public static bool operator !=(PagesSnapshot? left, PagesSnapshot? right) => !(left == right);
    }
}
