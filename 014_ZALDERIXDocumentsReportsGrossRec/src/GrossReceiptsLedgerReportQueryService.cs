/*
 * Dispatches on the official/private choice to one or both loaders, each of which reads matching
 * invoices from the database and maps them to ledger items. The results are then ordered and
 * wrapped with a header. All database reads finish inside the method while the data context is
 * open. The per-invoice mapping and the ordering are LINQ sequences that run when the report's
 * items are enumerated. Dates are compared inclusively at both ends of Start to End.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Domain.Models.Settings;
using AO44Invoice = ZALDERIX.Data.Tables.Invoice.AO44Invoice;
using Header = ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain.Header;

namespace ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Query
{
    /// <summary>
    /// Read-only query service whose only dependency is the builder that supplies a data context
    /// for each report.
    /// </summary>
    public sealed class GrossReceiptsLedgerReportQueryService
    {
        private readonly DataContextBuilder _dataContextBuilder;

        public GrossReceiptsLedgerReportQueryService(DataContextBuilder dataContextBuilder)
        {
            _dataContextBuilder =
                dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
        }

        /// <summary>
        /// Throws when options is null, or when OfficialOrPrivate or SortBy holds a value with no
        /// branch here.
        /// </summary>
        public async Task<GrossReceiptsLedgerReport> GenerateReport(
            QueryOptions options,
            CancellationToken ct)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            // The context and its database connection are released when this block ends, so every
            // query is awaited inside it.
            using (var context = _dataContextBuilder.GetInstance())
            {
                var ctx = context.DbContext;

                // For OfficialAndPrivate the two loaders are awaited one after the other on
                // the same context, because EF Core does not allow overlapping operations on one
                // context. Official items come before private ones until the sort below reorders
                // them.
                var allItems =
                    options.OfficialOrPrivate == OfficialOrPrivate.Official
                        ? await GetOfficialItems(options, ctx, ct).ConfigureAwait(false)
                        : options.OfficialOrPrivate == OfficialOrPrivate.Private
                            ? await GetPrivateItems(options, ctx, ct).ConfigureAwait(false)
                            : options.OfficialOrPrivate == OfficialOrPrivate.OfficialAndPrivate
                                ? (await GetOfficialItems(options, ctx, ct).ConfigureAwait(false)).Concat(
                                    await GetPrivateItems(options, ctx, ct).ConfigureAwait(false))
                                : throw new EnumCaseNotImplementedException(options.OfficialOrPrivate);

                // PaymentDate mode orders by payment date, then deposit date, then invoice number.
                // FirmName and ClientName share one ordering
                // because BilledTo already holds the firm name or the person's name, as chosen in
                // the loaders.
                var items =
                    options.SortBy == SortBy.PaymentDate
                        ? allItems.OrderBy(i => i.PaymentDate).ThenBy(i => i.DepositDate)
                            .ThenBy(i => i.InvoiceNumber)
                        : options.SortBy == SortBy.FirmName || options.SortBy == SortBy.ClientName
                            ? allItems.OrderBy(i => i.BilledTo).ThenBy(i => i.PaymentDate)
                                .ThenBy(i => i.DepositDate)
                                .ThenBy(i => i.InvoiceNumber)
                            : throw new EnumCaseNotImplementedException(options.SortBy);

                // The district code is null when no district filter was given.
                return new GrossReceiptsLedgerReport(
                    new Header(
                        context.RoamingContext.PersonalContact.Read().Display.Name.Value.FormattedName,
                        options.Start,
                        options.End,
                        options.OfficialOrPrivate,
                        options.FederalDutyDistrictOptions?.Code),
                    items);
            }
        }

        private static async Task<IEnumerable<Item>> GetOfficialItems(
            QueryOptions options,
            Context ctx,
            CancellationToken ct)
        {
            // Built as an expression tree, not a delegate, so EF Core can translate it into the
            // SQL filter. With no district options every invoice passes. Otherwise an invoice
            // matches its exact code, and also matches a null code only when IncludeNullCodes is
            // set.
            Expression<Func<TInvoice, bool>> DistrictLambda<TInvoice>()
                where TInvoice : IHasDistrictCode
            {
                var opt = options.FederalDutyDistrictOptions;

                return (opt == null)
                    ? (_ => true)
                    : (Expression<Func<TInvoice, bool>>)(
                        inv => inv.DistrictCode == opt.Code ||
                               (opt.IncludeNullCodes && inv.DistrictCode == null));
            }

            // An AO44 invoice qualifies when any one of its paid, deposit or refund dates falls in
            // the range.
            var ao44Items = await ctx.AO44Invoices.Where(
                    i =>
                        (i.PaidDate.HasValue && i.PaidDate.Value >= options.Start &&
                         i.PaidDate <= options.End) ||
                        (i.DepositDate.HasValue && i.DepositDate.Value >= options.Start &&
                         i.DepositDate.Value <= options.End) ||
                        (i.RefundDate.HasValue && i.RefundDate.Value >= options.Start &&
                         i.RefundDate.Value <= options.End))
                .Where(DistrictLambda<AO44Invoice>())
                .IncludePagePrices()
                .ToListAsync(ct).ConfigureAwait(false);
            // LA1034 and CJA24 invoices qualify only by paid date. Unlike AO44, they are not
            // selected by deposit or refund dates.
            var la1034Items = await ctx.LA1034Invoices.Where(
                    i => i.PaidDate.HasValue && i.PaidDate.Value >= options.Start &&
                         i.PaidDate <= options.End)
                .Where(DistrictLambda<LA1034Invoice>())
                .IncludePagePrices()
                .ToListAsync(ct)
                .ConfigureAwait(false);
            var cja24Items = await ctx.CJA24Invoices.Where(
                    i => i.PaidDate.HasValue && i.PaidDate.Value >= options.Start &&
                         i.PaidDate <= options.End)
                .Where(DistrictLambda<CJA24Invoice>())
                .ToListAsync(ct).ConfigureAwait(false);

            // Casting to Invoice lets the three lists join into one sequence that a single
            // projection can map.
            return ao44Items.Cast<Invoice>().Concat(la1034Items)
                .Concat(cja24Items)
                .Select(
                    i =>
                    {
                        // Price, tax and total are the invoice's full amounts, whatever dates its
                        // cash events have.
                        var pp = i.GetIPricingPayment();
                        var totalPrice = pp.PricingScheme.PriceBeforeTax.Value;
                        var totalTax = pp.PricingScheme.TotalTax.Value;
                        var total = pp.PricingScheme.Total.Value;

                        // Events with no date are never counted.
                        bool DateFilter(CashEvent e)
                        {
                            return e.Date != null &&
                                   e.Date >= options.Start &&
                                   e.Date <= options.End;
                        }

                        // Only cash events dated within the range are summed. An invoice selected
                        // for a refund in the range therefore leaves out payments made before
                        // Start from its received amount.
                        var totalPaid = pp.PaymentScheme.GetCashEvents().Where(DateFilter).Sum();

                        var caseHeader = i.GetCaseHeader();

                        // The field chosen here is the key the FirmName or ClientName sort orders
                        // by. PaymentDate mode shows the name.
                        var billedTo =
                            options.SortBy == SortBy.PaymentDate ||
                            options.SortBy == SortBy.ClientName
                                ? i.InvoiceClient.Name
                                : options.SortBy == SortBy.FirmName
                                    ? i.InvoiceClient.FirmName
                                    : throw new EnumCaseNotImplementedException(options.SortBy);

                        // Only AO44 payment schemes have a deposit, so the deposit date is null
                        // for LA1034 and CJA24 items. A missing case number becomes an empty
                        // string.
                        return new Item(
                            i.EntryDate,
                            pp.PaymentScheme.Payment.Date.Value,
                            (pp.PaymentScheme as AO44PaymentScheme)?.Deposit.Date.Value,
                            billedTo,
                            i.InvoiceNo,
                            caseHeader.CaseNumber.Value ?? string.Empty,
                            caseHeader.Title.Value.FriendlyName.Value,
                            totalPrice,
                            totalTax,
                            total,
                            totalPaid);
                    });
        }

        private static async Task<IEnumerable<Item>> GetPrivateItems(
            QueryOptions options,
            Context ctx,
            CancellationToken ct)
        {
            // Uses the same three-date test as AO44, but no district filter is applied to private
            // invoices.
            var query = (await ctx.PrivateInvoices.Where(
                    i =>
                        (i.PaidDate.HasValue && i.PaidDate.Value >= options.Start &&
                         i.PaidDate <= options.End) ||
                        (i.DepositDate.HasValue && i.DepositDate.Value >= options.Start &&
                         i.DepositDate.Value <= options.End) ||
                        (i.RefundDate.HasValue && i.RefundDate.Value >= options.Start &&
                         i.RefundDate.Value <= options.End)
                )
                .ToListAsync(ct).ConfigureAwait(false));

            return query.Select(
                i =>
                {
                    // The cast to Invoice gives access to GetIPricingPayment. The cast to the
                    // private pricing/payment type exposes the Deposit member, and it throws
                    // InvalidCastException if any other type comes back.
                    var pa = (PricingPayment<PrivatePricingScheme, PrivatePaymentScheme>)
                        ((Invoice)i).GetIPricingPayment();
                    var totalPrice =
                        pa.PricingScheme.PriceBeforeTax.Value;
                    var totalTax =
                        pa.PricingScheme.TotalTax.Value;
                    var total = pa.PricingScheme.Total.Value;

                    bool DateFilter(CashEvent e)
                    {
                        return e.Date != null &&
                               e.Date >= options.Start &&
                               e.Date <= options.End;
                    }

                    var totalPaid = pa.PaymentScheme.GetCashEvents()
                        .Where(DateFilter).Sum();

                    var caseHeader = i.GetCaseHeader();

                    // Unlike the official path, a missing name or firm name becomes an empty
                    // string here.
                    var billedTo =
                        options.SortBy == SortBy.PaymentDate ||
                        options.SortBy == SortBy.ClientName
                            ? i.InvoiceClient.Name ?? string.Empty
                            : options.SortBy == SortBy.FirmName
                                ? i.InvoiceClient.FirmName ?? string.Empty
                                : throw new EnumCaseNotImplementedException(options.SortBy);

                    // Every private payment scheme has a deposit, so its date is passed on
                    // directly.
                    return new Item(
                        i.EntryDate,
                        pa.PaymentScheme.Payment.Date.Value,
                        pa.PaymentScheme.Deposit.Date.Value,
                        billedTo,
                        i.InvoiceNo,
                        caseHeader.CaseNumber.Value ?? string.Empty,
                        caseHeader.Title.Value.FriendlyName.Value,
                        totalPrice,
                        totalTax,
                        total,
                        totalPaid);
                });
        }
    }
}
