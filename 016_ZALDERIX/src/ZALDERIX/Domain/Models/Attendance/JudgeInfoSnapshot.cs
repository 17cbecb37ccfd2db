/*
 * Carries a judge's initials and kind as a fixed pair, the form JudgeInfo reads into and writes
 * from. Equality and hashing both use the two fields, so equal snapshots hash alike.
 */
using System;
using System.Collections.Generic;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class JudgeInfoSnapshot : IEquatable<JudgeInfoSnapshot>
    {
        public static JudgeInfoSnapshot Empty { get; } = new JudgeInfoSnapshot(initials: null, kind: JudgeKind.District);

        public JudgeInfoSnapshot(string initials, JudgeKind kind)
        {
            // Initials are stored exactly as given, with no trimming, upper-casing or length
            // limit, and may be null.
            this.Initials = initials;
            this.Kind = kind;
        }

        public string Initials { get; }
        public JudgeKind Kind { get; }

        public bool Equals(JudgeInfoSnapshot other)
        {
            if (other is null) { return false; }
            // String == is an ordinal, case-sensitive comparison, so "abc" and "ABC" differ here.
            return this.Initials == other.Initials && this.Kind == other.Kind;
        }

        public override bool Equals(object obj) => this.Equals(obj as JudgeInfoSnapshot);
        public override int GetHashCode()
        {
            int hashCode = 1417514419;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Initials);
            hashCode = hashCode * -1521134295 + this.Kind.GetHashCode();
            return hashCode;
        }
        public static bool operator ==(JudgeInfoSnapshot left, JudgeInfoSnapshot right) => EqualityComparer<JudgeInfoSnapshot>.Default.Equals(left, right);
        public static bool operator !=(JudgeInfoSnapshot left, JudgeInfoSnapshot right) => !(left == right);
    }
}
