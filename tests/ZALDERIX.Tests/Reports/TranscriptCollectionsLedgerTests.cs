/*
 * Checks the transcript collections ledger in its two modes: the orders mode picks invoices by
 * order date and the deliveries mode by delivery date. Each invoice's pages fill the column for
 * its case kind and delivery speed, and payment totals appear on the pages.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;
using ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Query;

namespace ZALDERIX.Tests.Reports;

public class TranscriptCollectionsLedgerTests
{
    [Fact]
    public async Task Orders_and_deliveries_ledgers_select_by_their_own_date_and_fill_the_speed_columns()
    {
        var ordered = Seed.AO44(1, new DateTime(2024, 1, 10), 365m, paid: 365m);
        // 100 pages at 3.65 replace Seed's single page and keep the total at 365. The delivery
        // falls after the period, so only the orders ledger lists this invoice.
        ordered.PagePriceGroup.Ordinary.OriginalPages = 100;
        ordered.PagePriceGroup.Ordinary.OriginalPrice = 3.65m;
        ordered.ApplicableType = ApplicableTypeEnum.Arraignment;
        ordered.DeliveryDate = new DateTime(2024, 2, 10);
        // This unpaid civil invoice is ordered before the period but delivered within it, so only
        // the deliveries ledger lists it.
        var civil = Seed.AO44(2, new DateTime(2023, 12, 20), 50m);
        civil.CriminalCivil = CriminalCivilEnum.Civil;
        civil.PagePriceGroup.Daily.OriginalPages = 10;
        civil.PagePriceGroup.Daily.FirstPages = 10;
        civil.DeliveryDate = new DateTime(2024, 1, 5);
        using var db = new ReportsDatabase(ordered, civil);
        var service = new TranscriptCollectionsLedgerReportQueryService(db.Builder);
        var (start, end) = (new DateTime(2024, 1, 1), new DateTime(2024, 1, 31));

        var orders = await service.GenerateReport(new QueryOptions(start, end, OrdersOrDeliveries.Orders, null), default);
        var item = orders.Items.Single();
        // The criminal invoice's 100 ordinary pages land in the 30-day column, and the arraignment
        // type sets the flag.
        Assert.Equal((1, 100, true), (item.InvoiceNumber, item.Criminal30Day, item.IsArraignmentPleaOrSentencing));
        Assert.Equal(365m, (decimal)orders.GetPages(16).Single().RunningTotal.PaymentAmount);

        var deliveries = await service.GenerateReport(new QueryOptions(start, end, OrdersOrDeliveries.Deliveries, null), default);
        item = deliveries.Items.Single();
        // The civil invoice's daily pages land in the civil next-day column and none in the
        // criminal column. With no payment, its payment amount is null.
        Assert.Equal((2, 10, 0), (item.InvoiceNumber, item.CivilNextDay, item.Criminal30Day));
        Assert.Equal((CopyKind?)CopyKind.Daily, item.CivilCopyKind);
        Assert.Null(item.PaymentAmount);

        // A cancelled report gives its lease back, so a backup can still take the exclusive lock.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => service.GenerateReport(new QueryOptions(start, end, OrdersOrDeliveries.Orders, null), new CancellationToken(true)));
        db.Builder.GetExclusiveSessionLockInstance().Dispose();
    }
}
