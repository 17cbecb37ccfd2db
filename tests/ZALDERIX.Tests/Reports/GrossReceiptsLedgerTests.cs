/*
 * Checks the gross receipts ledger: it takes invoices in the period, filtered by official or
 * private and optionally by federal duty district. Rows are sorted by payment date, client name or
 * firm name, with page totals of invoice totals and amounts received.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain;
using ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Query;

namespace ZALDERIX.Tests.Reports;

public class GrossReceiptsLedgerTests
{
    private static readonly DateTime Start = new(2024, 1, 1), End = new(2024, 1, 31);

    [Fact]
    public async Task Lists_receipts_in_the_period_filtered_by_kind_and_district_and_sorted()
    {
        using var db = new ReportsDatabase(
            Seed.AO44(1, new DateTime(2024, 1, 20), 300m, paid: 300m, district: "NYS", client: "Baker"),
            Seed.AO44(2, new DateTime(2024, 1, 10), 100m, paid: 40m, client: "Adams"),
            Seed.AO44(3, new DateTime(2024, 1, 5), 80m, paid: 80m, district: "FLS", client: "Cole"),
            Seed.AO44(4, new DateTime(2024, 2, 5), 70m, paid: 70m, district: "NYS"),
            Seed.Private(5, new DateTime(2024, 1, 15), 60m, paid: 60m, client: "Abel"));
        var service = new GrossReceiptsLedgerReportQueryService(db.Builder);

        var district = await service.GenerateReport(new QueryOptions(Start, End, SortBy.PaymentDate,
            OfficialOrPrivate.Official, new FederalDutyDistrictOptions("NYS", includeNullCodes: true)), default);
        // Invoice 4 is outside the period and invoice 3 belongs to another district. Invoice 2 has
        // no district code but is kept because null codes are included, and its earlier payment
        // date puts it first.
        Assert.Equal(new[] { 2, 1 }, district.Items.Select(i => i.InvoiceNumber));
        var page = district.GetPages(35).Single();
        // Totals are 300 + 100 = 400, and received is 300 + 40 = 340.
        Assert.Equal((400m, 340m), ((decimal)page.PageTotal.Total, (decimal)page.PageTotal.Received));
        Assert.Equal("NYS", district.Header.DistrictCode);

        var both = await service.GenerateReport(new QueryOptions(Start, End, SortBy.ClientName,
            OfficialOrPrivate.OfficialAndPrivate, null), default);
        Assert.Equal(new[] { "Abel", "Adams", "Baker", "Cole" }, both.Items.Select(i => i.BilledTo));

        var byFirm = await service.GenerateReport(new QueryOptions(Start, End, SortBy.FirmName,
            OfficialOrPrivate.Private, null), default);
        // Sorting by firm name shows the firm name, which Seed builds as Firm of plus the client,
        // in the billed-to column.
        Assert.Equal("Firm of Abel", byFirm.Items.Single().BilledTo);
    }
}
