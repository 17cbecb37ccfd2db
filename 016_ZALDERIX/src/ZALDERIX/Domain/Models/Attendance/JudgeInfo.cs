/*
 * Keeps a judge's initials and kind as observable values that can change, and converts to and from
 * the immutable JudgeInfoSnapshot. GetSnapshot reads the current values; MapFromSnapshot writes a
 * snapshot's values back into this same instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class JudgeInfo : ReactiveDomainModel, IEquatable<JudgeInfo>
    {
        private static readonly JudgeInfo Empty = new JudgeInfo();

        public JudgeInfo()
            : this(initials: null, kind: JudgeKind.District)
        {
        }

        public JudgeInfo(string initials, JudgeKind kind)
        {
            // The lambda trims an incoming value, upper-cases it with invariant rules, maps null
            // to an empty string and keeps at most three characters, e.g. " abcd " becomes "ABCD"
            // and then "ABC".
            this.Initials = ReactiveDomainModel.ObservableProperty<string>(initials, (prev, next) => (next?.Trim()?.ToUpper(CultureInfo.InvariantCulture) ?? string.Empty) switch
            {
                var str when str.Length <= 3 => str,
                var str => str.Substring(0, 3),
            });

            // Kind passes null instead of a function, so its values are taken as given.
            this.Kind = ReactiveDomainModel.ObservableProperty<JudgeKind>(kind, null);
        }

        public System.Reactive.IValueObservable<string> Initials { get; }
        public System.Reactive.IValueObservable<JudgeKind> Kind { get; }

        public bool Equals(JudgeInfo other) => other is not null && this.Initials.Value == other.Initials.Value && this.Kind.Value == other.Kind.Value;

        public override bool Equals(object obj) => this.Equals(obj as JudgeInfo);
        /// <summary>
        /// Every instance hashes to 0, which stays consistent with Equals even after Initials or
        /// Kind change.
        /// </summary>
        public override int GetHashCode() => 0;
        public static bool operator ==(JudgeInfo x, JudgeInfo y) => EqualityComparer<JudgeInfo>.Default.Equals(x, y);
        public static bool operator !=(JudgeInfo x, JudgeInfo y) => !(x == y);
        public override string ToString() => String.Format("Initials='{0}', Type={1}", Initials, Kind);

        /// <summary>
        /// Compares current values with a shared default-built instance, so a judge whose values
        /// are set back to those defaults counts as empty again.
        /// </summary>
        public bool IsEmpty() => this == JudgeInfo.Empty;
        public JudgeInfoSnapshot GetSnapshot() => new JudgeInfoSnapshot(Initials.Value, Kind.Value);
        public JudgeInfo MapFromSnapshot(JudgeInfoSnapshot judgeInfoSnapshot)
        {
            // A null snapshot throws before either value changes; the method returns this so calls
            // can be chained.
            _ = judgeInfoSnapshot ?? throw new ArgumentNullException(nameof(judgeInfoSnapshot));
            this.Initials.Value = judgeInfoSnapshot.Initials;
            this.Kind.Value = judgeInfoSnapshot.Kind;
            return this;
        }
    }
}
