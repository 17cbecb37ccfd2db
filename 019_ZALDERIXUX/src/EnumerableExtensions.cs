/*
 * Joins sequences one after another: first, then each of the others in order (the attendance
 * editor gathers its repository commands this way, in the order they must run).
 */
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.UX
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> Merge<T>(this IEnumerable<T> first, params IEnumerable<T>[] others)
        {
            return others.Aggregate(first, (all, next) => all.Concat(next));
        }
    }
}
