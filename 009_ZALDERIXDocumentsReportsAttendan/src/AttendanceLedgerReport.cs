/*
 * The attendance ledger (AO-38): the period and one item per appearance, or per day when the day
 * had none, paged with page and running totals.
 */
namespace ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Core;

public sealed record Header(DateTime StartDate, DateTime EndDate);

public sealed class AttendanceLedgerReport
{
    public Header Header { get; }
    public IImmutableList<Item> Items { get; }

    public AttendanceLedgerReport(Header header, IEnumerable<Item> items)
    {
        Header = header ?? throw new ArgumentNullException(nameof(header));
        Items = items?.ToImmutableList() ?? throw new ArgumentNullException(nameof(items));
    }

    public IEnumerable<ILedgerPage<Item, Accumulable>> GetPages(int itemsPerPage) =>
        LedgerPage.GetPages<Item, Accumulable>(Items, itemsPerPage);
}
