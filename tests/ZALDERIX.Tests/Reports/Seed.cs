// Test helper: data-layer invoices with one original-page line worth the given total.
using System;
using ZALDERIX.Data.Tables.Invoice;

namespace ZALDERIX.Tests.Reports;

internal static class Seed
{
    /// <summary>
    /// The single original page priced at the total makes the page charge 1 × total. A null
    /// district leaves the invoice without a district code.
    /// </summary>
    public static AO44Invoice AO44(int no, DateTime date, decimal total, decimal paid = 0m, string? district = null, string client = "Client")
    {
        var invoice = new AO44Invoice { DistrictCode = district };
        Fill(invoice, no, date, paid, client);
        invoice.PagePriceGroup.Ordinary.OriginalPages = 1;
        invoice.PagePriceGroup.Ordinary.OriginalPrice = total;
        return invoice;
    }

    public static PrivateInvoice Private(int no, DateTime date, decimal total, decimal paid = 0m, string client = "Client")
    {
        // A private invoice's total is its transcript amount alone.
        var invoice = new PrivateInvoice { Private_TranscriptAmount = total };
        Fill(invoice, no, date, paid, client);
        return invoice;
    }

    /// <summary>
    /// Sets the fields both kinds share: entry and order date are the same, the case number is CR-
    /// plus the invoice number, and the firm name is Firm of plus the client.
    /// </summary>
    private static void Fill(Invoice invoice, int no, DateTime date, decimal paid, string client)
    {
        invoice.InvoiceNo = no;
        invoice.EntryDate = invoice.OrderDate = date;
        invoice.CriminalCivil = CriminalCivilEnum.Criminal;
        invoice.CaseNo = "CR-" + no;
        invoice.Plaintiff = "United States";
        invoice.Defendant = "Doe";
        invoice.InvoiceClient.Name = client;
        invoice.InvoiceClient.FirmName = "Firm of " + client;
        // A zero payment sets neither paid date nor total paid, and the report tests treat such an
        // invoice as wholly unpaid.
        if (paid != 0m)
        {
            invoice.PaidDate = date;
            invoice.TotalPaid = paid;
        }
    }
}
