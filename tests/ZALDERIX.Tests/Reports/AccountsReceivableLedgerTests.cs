/*
 * Checks that the accounts receivable ledger lists only invoices with money still due, filtered to
 * official, private or both and ordered oldest first. It also checks that the page totals add up
 * the invoice totals and amounts due.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;
using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Query;

namespace ZALDERIX.Tests.Reports;

public class AccountsReceivableLedgerTests
{
    [Fact]
    public async Task Lists_invoices_with_an_amount_due_of_the_chosen_kind_oldest_first()
    {
        using var db = new ReportsDatabase(
            Seed.AO44(20240002, new DateTime(2024, 3, 1), 300m, paid: 100m),
            Seed.AO44(20240001, new DateTime(2024, 2, 1), 20m, paid: 20m),
            Seed.AO44(20240003, new DateTime(2024, 1, 15), 10m),
            Seed.Private(20240004, new DateTime(2024, 1, 20), 50m, paid: 5m));
        var service = new AccountsReceivableLedgerReportQueryService(db.Builder);

        var official = await service.GenerateReport(new QueryOptions(OfficialOrPrivate.Official), default);
        // 20240001 is fully paid and left out, and 20240003, dated earlier, comes before 20240002.
        Assert.Equal(new[] { 20240003, 20240002 }, official.Items.Select(i => i.InvoiceNumber));
        var page = official.GetPages(35).Single();
        // Totals are 10 + 300 = 310 and dues are 10 + (300 − 100) = 210. At 35 rows per page, both
        // rows fit on one page.
        Assert.Equal((310m, 210m), ((decimal)page.PageTotal.Total, (decimal)page.PageTotal.Due));

        var both = await service.GenerateReport(new QueryOptions(OfficialOrPrivate.OfficialAndPrivate), default);
        Assert.Equal(new[] { 20240003, 20240004, 20240002 }, both.Items.Select(i => i.InvoiceNumber));

        var onlyPrivate = await service.GenerateReport(new QueryOptions(OfficialOrPrivate.Private), default);
        // The private invoice owes 50 − 5 = 45.
        Assert.Equal(45m, (decimal)onlyPrivate.Items.Single().Due);
    }
}
