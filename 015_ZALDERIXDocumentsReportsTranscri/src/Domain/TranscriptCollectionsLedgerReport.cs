/*
 * The orders or deliveries collections ledger: a header and an immutable snapshot of its items,
 * paged with page and running totals.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using ZALDERIX.Documents.Core;

namespace ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;

public sealed record Header(
    string NameOfReporter,
    DateTime StartDate,
    DateTime EndDate,
    OrdersOrDeliveries OrdersOrDeliveries);

public sealed class TranscriptCollectionsLedgerReport
{
    public Header Header { get; }
    public IImmutableList<Item> Items { get; }

    public TranscriptCollectionsLedgerReport(Header header, IImmutableList<Item> items)
    {
        Header = header ?? throw new ArgumentNullException(nameof(header));
        Items = items ?? throw new ArgumentNullException(nameof(items));
    }

    public IEnumerable<ILedgerPage<Item, Accumulable>> GetPages(int itemsPerPage) =>
        LedgerPage.GetPages<Item, Accumulable>(Items, itemsPerPage);
}
