/*
 * Treats two appeal infos as equal when their appeal flags match and their due dates match.
 */
using System.Collections.Generic;

namespace ZALDERIX.Domain.Models.Invoice {
    public sealed class WeakAppealInfoEqualityComparer : EqualityComparer<IAppealInfo> {
        public static IEqualityComparer<IAppealInfo> Default { get; } = new WeakAppealInfoEqualityComparer();
        public override bool Equals(IAppealInfo x, IAppealInfo y) {
            if (x == null && y == null) return true;
            else if (x == null || y == null || x.IsAnAppeal.Value != y.IsAnAppeal.Value) return false;
            // Only the flag and the due date are compared. Two missing dates count as equal, while
            // a missing date and a set date do not.
            var xDueDate = x.DueDate.Value;
            var yDueDate = y.DueDate.Value;
            if (xDueDate.HasValue != yDueDate.HasValue) return false;
            return !xDueDate.HasValue || xDueDate.GetValueOrDefault() == yDueDate.GetValueOrDefault();
        }
        /// <summary>
        /// Returning a constant hash keeps every pair that Equals accepts in the same hash bucket.
        /// </summary>
        public override int GetHashCode(IAppealInfo obj) => 0;
    }

}
