/*
 * Pages ledger items in order: each page holds up to itemsPerPage items and carries its own total
 * and the running total of all pages up to and including it. No items give one empty page with
 * zero totals, so a ledger always prints at least one page.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace ZALDERIX.Documents.Core
{
    public static class LedgerPage
    {
        public static IEnumerable<ILedgerPage<TItem, TAccumulable>> GetPages<TItem, TAccumulable>(
            IEnumerable<TItem> items, int itemsPerPage)
            where TItem : ILedgerItem<TAccumulable>
            where TAccumulable : IAccumulable<TAccumulable>, new()
        {
            if (itemsPerPage < 1)
                throw new ArgumentOutOfRangeException(nameof(itemsPerPage), itemsPerPage,
                    "Items per page must be greater than 0.");

            return Iterate();

            IEnumerable<ILedgerPage<TItem, TAccumulable>> Iterate()
            {
                var runningTotal = new TAccumulable();
                var chunks = items.ChunkEnumerable(itemsPerPage).ToList();
                if (chunks.Count == 0)
                    chunks.Add(Array.Empty<TItem>());

                foreach (var chunk in chunks)
                {
                    var page = new LedgerPage<TItem, TAccumulable>(chunk.ToImmutableList(), runningTotal);
                    runningTotal = page.RunningTotal;
                    yield return page;
                }
            }
        }
    }
}
