/*
 * The gross receipts ledger: a header and an immutable snapshot of its items, paged with page and
 * running totals.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using ZALDERIX.Documents.Core;

namespace ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain
{
    public sealed class GrossReceiptsLedgerReport
    {
        public Header Header { get; }
        public IImmutableList<Item> Items { get; }

        public GrossReceiptsLedgerReport(Header header, IEnumerable<Item> items)
        {
            Header = header ?? throw new ArgumentNullException(nameof(header));
            Items = items?.ToImmutableList() ?? throw new ArgumentNullException(nameof(items));
        }

        public IEnumerable<ILedgerPage<Item, Accumulable>> GetPages(int itemsPerPage) =>
            LedgerPage.GetPages<Item, Accumulable>(Items, itemsPerPage);
    }
}
