/*
 * Both totals are computed once in the constructor from the items and the prior running total, and
 * are only read afterward; equality and hashing use the stored values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace ZALDERIX.Documents.Core
{
    public sealed record LedgerPage<TItem, TAccumulable>
        : ILedgerPage<TItem, TAccumulable>
        where TItem : ILedgerItem<TAccumulable>
        where TAccumulable : IAccumulable<TAccumulable>, new()
    {
        public LedgerPage(IImmutableList<TItem> items, TAccumulable previousRunningTotal)
        {
            Items = items;
            // The fold starts from new TAccumulable(), so an empty item list gives that fresh
            // value as the page total.
            PageTotal = Items.Select(i => i.GetAccumulable())
                 .Aggregate(new TAccumulable(), (acc, next) => acc.Add(next));
            RunningTotal = PageTotal.Add(previousRunningTotal);
        }

        public IImmutableList<TItem> Items { get; }

        public TAccumulable PageTotal { get; }

        public TAccumulable RunningTotal { get; }

        public bool Equals(LedgerPage<TItem, TAccumulable> other) =>
            other is not null
            && Items.SequenceEqual(other.Items)
            && EqualityComparer<TAccumulable>.Default.Equals(PageTotal, other.PageTotal)
            && EqualityComparer<TAccumulable>.Default.Equals(RunningTotal, other.RunningTotal);

        public override int GetHashCode()
        {
            // unchecked lets the multiply-add wrap on overflow instead of throwing in checked
            // builds.
            unchecked
            {
                // Only the two totals feed the hash; equal pages always share them, so they hash
                // alike.
                int hash = -1623170347;
                hash = hash * -1521134295 + EqualityComparer<TAccumulable>.Default.GetHashCode(PageTotal);
                hash = hash * -1521134295 + EqualityComparer<TAccumulable>.Default.GetHashCode(RunningTotal);
                return hash;
            }
        }
    }
}
