/*
 * Lists every invoice of the chosen kinds that still has an amount due, oldest entry first, with
 * its total and the amount due. Totals and dues are worked out in memory from each invoice's
 * pricing and payments, since they are not stored columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Query;

/// <summary>
/// Builds the accounts receivable ledger from a fresh data context on each call, so the service
/// keeps no state between reports.
/// </summary>
public sealed class AccountsReceivableLedgerReportQueryService
{
    private readonly DataContextBuilder _dataContextBuilder;

    public AccountsReceivableLedgerReportQueryService(DataContextBuilder dataContextBuilder)
    {
        _dataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
    }

    public async Task<AccountsReceivableLedgerReport> GenerateReport(QueryOptions options, CancellationToken ct)
    {
        if (options == null)
            throw new ArgumentNullException(nameof(options));

        // The context is disposed when the method returns, so every invoice is loaded and every
        // item is built before then.
        using var context = _dataContextBuilder.GetInstance();
        var db = context.DbContext;

        var invoices = new List<Invoice>();
        // Official loads AO44, LA1034 and CJA24 invoices, Private loads only private invoices, and
        // OfficialAndPrivate matches neither exclusion, so it loads all four sets.
        if (options.OfficialOrPrivate != OfficialOrPrivate.Private)
        {
            // AO44 and LA1034 invoices are loaded with IncludePagePrices; CJA24 and private
            // invoices are loaded without it.
            invoices.AddRange(await db.AO44Invoices.IncludePagePrices().ToListAsync(ct).ConfigureAwait(false));
            invoices.AddRange(await db.LA1034Invoices.IncludePagePrices().ToListAsync(ct).ConfigureAwait(false));
            invoices.AddRange(await db.CJA24Invoices.ToListAsync(ct).ConfigureAwait(false));
        }
        if (options.OfficialOrPrivate != OfficialOrPrivate.Official)
        {
            invoices.AddRange(await db.PrivateInvoices.ToListAsync(ct).ConfigureAwait(false));
        }

        // Each invoice's pricing and payment is worked out once and kept in the tuple, so the
        // filter, the total and the amount due all use it. Invoices whose amount due is zero or
        // negative are left out. Invoices with the same entry date are ordered by invoice number.
        var items = invoices
            .Select(i => (Invoice: i, PricingPayment: i.GetIPricingPayment()))
            .Where(x => (decimal)x.PricingPayment.AmountDue.Value > 0m)
            .OrderBy(x => x.Invoice.EntryDate)
            .ThenBy(x => x.Invoice.InvoiceNo)
            .Select(x =>
            {
                var caseHeader = x.Invoice.GetCaseHeader();
                return new Item(
                    x.Invoice.EntryDate,
                    x.Invoice.InvoiceClient.Name,
                    new PhoneNumber(x.Invoice.InvoiceClient.Phone),
                    x.Invoice.InvoiceNo,
                    caseHeader.CaseNumber.Value,
                    caseHeader.Title.Value.FriendlyName.Value,
                    (decimal)x.PricingPayment.PricingScheme.Total.Value,
                    (decimal)x.PricingPayment.AmountDue.Value);
            })
            .ToList();

        // The header carries the reporter's formatted name, today's date as the as-of date, and
        // the chosen invoice kinds.
        return new AccountsReceivableLedgerReport(
            new Header(
                context.RoamingContext.PersonalContact.Read().Display.Name.Value.FormattedName,
                DateTime.Today,
                options.OfficialOrPrivate),
            items);
    }
}
