/*
 * Adds up a Money sequence with its + operator, starting at Money.Zero, so an empty sequence
 * yields Zero.
 */
using System.Linq;

namespace ZALDERIX.Domain.Models
{
    public static class MoneyExtensions
    {
        public static Money Sum(this System.Collections.Generic.IEnumerable<Money> source)
            => source.Aggregate(Money.Zero, (acc, next) => acc + next);
    }
}
