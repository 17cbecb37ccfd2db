/*
 * The federal half of the gross income: the cash received in the report year on official invoices
 * (AO44, SF1034 and CJA24), counted from each invoice's dated payment events as for private
 * invoices.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Query
{
    public sealed partial class AO40BReportQueryService
    {
        /// <summary>
        /// The database filter only narrows which invoices are loaded: an AO44 invoice qualifies
        /// when its paid, deposit or refund date falls in the year, but an LA1034 or CJA24 invoice
        /// qualifies only by its paid date. The amount itself comes from the event dates checked
        /// below.
        /// </summary>
        private async Task<decimal> GetAllFederalReceipts(QueryOptions options, Context context, CancellationToken ct)
        {
            var invoices = new List<Invoice>();
            invoices.AddRange(await context.AO44Invoices.Where(i =>
                    i.PaidDate.HasValue && i.PaidDate.Value.Year == options.Year ||
                    i.DepositDate.HasValue && i.DepositDate.Value.Year == options.Year ||
                    i.RefundDate.HasValue && i.RefundDate.Value.Year == options.Year)
                .IncludePagePrices()
                .ToListAsync(ct).ConfigureAwait(false));
            invoices.AddRange(await context.LA1034Invoices
                .Where(i => i.PaidDate.HasValue && i.PaidDate.Value.Year == options.Year)
                .IncludePagePrices()
                .ToListAsync(ct).ConfigureAwait(false));
            invoices.AddRange(await context.CJA24Invoices
                .Where(i => i.PaidDate.HasValue && i.PaidDate.Value.Year == options.Year)
                .ToListAsync(ct).ConfigureAwait(false));

            // Only cash events dated in the report year count, and undated events are skipped. For
            // example, an AO44 invoice paid the year before with a refund in the report year adds
            // only its events dated in the report year. If no invoices are loaded, the result is
            // zero.
            return invoices.Sum(i => i.GetIPricingPayment().PaymentScheme.GetCashEvents()
                .Where(e => e.Date.HasValue && e.Date.Value.Year == options.Year)
                .Sum());
        }
    }
}
