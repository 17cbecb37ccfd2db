/*
 * Compares case headers by their current case number and title values only; two nulls are equal,
 * and one null is not.
 */
using System.Collections.Generic;

namespace ZALDERIX.Domain.Models
{
    public sealed class WeakCaseHeaderEqualityComparer : EqualityComparer<ICaseHeader>
    {
        public override bool Equals(ICaseHeader x, ICaseHeader y)
        {
            return (x == null && y == null) || (x != null && y != null && x.CaseNumber.Value == y.CaseNumber.Value && x.Title.Value == y.Title.Value);
        }

        public override int GetHashCode(ICaseHeader obj)
        {
            // A constant hash keeps hashing consistent with Equals while those values change.
            return 0;
        }

        public static IEqualityComparer<ICaseHeader> Default { get; } = new WeakCaseHeaderEqualityComparer();
    }
}
