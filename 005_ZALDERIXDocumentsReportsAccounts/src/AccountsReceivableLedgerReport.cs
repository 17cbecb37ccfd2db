/*
 * Holds one ledger report as a checked header plus an immutable snapshot of its items. It splits
 * the items into pages whose running totals flow forward: each page is built from the accumulator
 * left by the page before it, starting from zero. Equality and hashing combine the header and the
 * item list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using ZALDERIX.Documents.Core;

namespace ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;

public sealed class AccountsReceivableLedgerReport : IEquatable<AccountsReceivableLedgerReport>
{
    public Header Header { get; }
    public IReadOnlyList<Item> Items { get; }

    public AccountsReceivableLedgerReport(Header header, IEnumerable<Item> items)
    {
        Header = header ?? throw new ArgumentNullException(nameof(header));
        // The items are copied into an immutable list, so later changes to the caller's collection
        // do not alter the report.
        Items = items?.ToImmutableList() ?? throw new ArgumentNullException(nameof(items));
    }

    public IEnumerable<Page> GetPages(int itemsPerPage)
    {
        // Because this method is an iterator, the check runs when enumeration starts, not when
        // GetPages is called.
        if (itemsPerPage < 1)
            throw new ArgumentOutOfRangeException(nameof(itemsPerPage), itemsPerPage,
                "Items per page must be greater than 0.");

        var acc = new Accumulable();

        var chunks = Items.ChunkEnumerable(itemsPerPage);
        // With no items there are no chunks, so a single empty page with zero totals is still
        // produced.
        if (chunks.Any())
        {
            foreach (var page in chunks)
            {
                var pageObject = new Page(page, acc);
                // Passing each page's RunningTotal into the next Page constructor carries totals
                // across pages; reusing the zero accumulator would restart them on every page.
                acc = pageObject.RunningTotal;
                yield return pageObject;
            }
        }
        else
            yield return new Page(Array.Empty<Item>(), acc);
    }

    public bool Equals(AccountsReceivableLedgerReport? other)
    {
        return other != null
               && EqualityComparer<Header>.Default.Equals(Header, other.Header)
               && Items.SequenceEqual(other.Items);
    }

    public override bool Equals(object? obj) => Equals(obj as AccountsReceivableLedgerReport);

    public override int GetHashCode()
    {
        int hashCode = -1955770961;
        hashCode = hashCode * -1521134295 + EqualityComparer<Header>.Default.GetHashCode(Header);
        foreach (var item in Items)
            hashCode = hashCode * -1521134295 + EqualityComparer<Item>.Default.GetHashCode(item);
        return hashCode;
    }

    public static bool operator ==(AccountsReceivableLedgerReport left, AccountsReceivableLedgerReport? right) => EqualityComparer<AccountsReceivableLedgerReport>.Default.Equals(left, right);
    public static bool operator !=(AccountsReceivableLedgerReport left, AccountsReceivableLedgerReport? right) => !(left == right);
}
