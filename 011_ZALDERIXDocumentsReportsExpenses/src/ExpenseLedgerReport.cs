/*
 * The expense ledger: a header and an immutable snapshot of its items, paged with page and running
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using ZALDERIX.Documents.Core;

namespace ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;

public sealed class ExpenseLedgerReport
{
    public Header Header { get; }
    public IImmutableList<Item> Items { get; }

    public ExpenseLedgerReport(Header header, IImmutableList<Item> items)
    {
        Header = header ?? throw new ArgumentNullException(nameof(header));
        Items = items ?? throw new ArgumentNullException(nameof(items));
    }

    public IEnumerable<ILedgerPage<Item, Accumulable>> GetPages(int itemsPerPage) =>
        LedgerPage.GetPages<Item, Accumulable>(Items, itemsPerPage);
}
