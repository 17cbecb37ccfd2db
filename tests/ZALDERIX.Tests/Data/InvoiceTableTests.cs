/*
 * Stores one invoice of each of four table kinds and checks that reading them back gives domain
 * invoices equal to those written. Fill gives every invoice a number, dates and client fields
 * through the common IInvoice interface. Each kind then gets its own pricing, built through that
 * table type's own conversion methods. After saving, the tracker is cleared and every invoice is
 * loaded with page prices and mapped back. The results are keyed by invoice number and compared
 * with the originals.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using Tables = ZALDERIX.Data.Tables.Invoice;

namespace ZALDERIX.Tests.Data
{
    public class InvoiceTableTests
    {
        /// <summary>
        /// Returns the same invoice it was given, typed as the caller's concrete kind, so
        /// kind-specific fields can be set on the result.
        /// </summary>
        private static T Fill<T>(T invoice, int number) where T : IInvoice
        {
            invoice.Header.InvoiceNumber.Value = number;
            invoice.Header.EntryDate.Value = new DateTime(2024, 3, 1);
            invoice.Header.OrderDate.Value = new DateTime(2024, 2, 20);
            invoice.Header.DeliveryDate.Value = new DateTime(2024, 3, 5);
            invoice.Client.Name.Value = "Ann Lee";
            invoice.Client.Address.City.Value = "Atlanta";
            return invoice;
        }

        [Fact]
        public void InvoicesOfEachKindReadBackAsTheSameDomainInvoice()
        {
            using var folder = new DataFolder();
            using var context = folder.Start().GetInstance();
            var db = context.DbContext;
            // AsEnumerable moves the rest of the query into memory, so First runs over loaded
            // rows; a rate with no end date is taken as the current one.
            var rates = db.TranscriptRates.AsEnumerable().First(r => r.EndDateUtc == null).TryReadFederal1().GetTranscriptRateGroup();

            var ao44 = Fill(new Tables.AO44Invoice().ToDomainModel(), 20240001);
            ao44.Info.CaseHeader.CaseNumber.Value = "1:24-cr-1";
            // Each priced kind gets a nonzero quantity or unit price below, so the nonzero total
            // assertion later has something to check.
            ao44.PricingPayment.PricingScheme.PagePrices.SetRates(rates);
            ao44.PricingPayment.PricingScheme.PagePrices.OrdinaryPagePrices.OriginalPagePrice.Quantity.Value = 120;
            ao44.PricingPayment.PaymentScheme.Deposit.Amount.Value = Money.FromDecimal(50m);

            var cja24 = Fill(new Tables.CJA24Invoice().GetDomainModel(), 20240002);
            // This kind takes only the ordinary part of the rate group rather than the whole
            // group.
            cja24.PricingPayment.PricingScheme.PagePrices.SetRates(rates.Ordinary);
            cja24.PricingPayment.PricingScheme.PagePrices.OriginalPagePrice.LineItem.PageStop.Value = 80;

            var sf1034 = Fill(new Tables.LA1034Invoice().ToDomainModel(), 20240003);
            sf1034.PricingPayment.PricingScheme.PagePrices.SetRates(rates);
            sf1034.PricingPayment.PricingScheme.PagePrices.DailyPagePrices.FirstCopyPagePrice.Quantity.Value = 30;

            var privateInvoice = Fill(new Tables.PrivateInvoice().ToDomainModel(), 20240004);
            privateInvoice.PricingPayment.PricingScheme.TranscriptAmountItem.UnitPrice.Value = Money.FromDecimal(310.25m);
            privateInvoice.PricingPayment.PricingScheme.SalesTaxRate.Value = 0.07m;

            // The table row for this kind is filled through SetDomainModel on an existing object
            // rather than through a FromDomainModel call.
            var cjaTable = new Tables.CJA24Invoice();
            cjaTable.SetDomainModel(cja24);
            db.AddRange(new Tables.AO44Invoice().FromDomainModel(ao44), cjaTable, Tables.LA1034Invoice.FromDomainModel(sf1034, null), new Tables.PrivateInvoice().FromDomainModel(privateInvoice));
            db.SaveChanges();
            // Clearing the tracker forces the next query to rebuild invoices from stored rows
            // rather than reuse the objects just added.
            db.ChangeTracker.Clear();

            // ToDictionary throws on a repeated key, which is why the four invoices carry distinct
            // numbers.
            var read = db.Invoices.IncludePagePrices().AsEnumerable().Select(i => i.AsDomainInvoice()).ToDictionary(i => i.Header.InvoiceNumber.Value);
            foreach (IInvoice written in new IInvoice[] { ao44, cja24, sf1034, privateInvoice })
            {
                var back = read[written.Header.InvoiceNumber.Value];
                Assert.Equal(written.GetType(), back.GetType());
                Assert.Equal(written.Header, back.Header);
                Assert.Equal(written.Client, back.Client);
                Assert.Equal((written.CaseHeader.CaseNumber.Value, written.CaseHeader.TitleFriendlyName), (back.CaseHeader.CaseNumber.Value, back.CaseHeader.TitleFriendlyName));
                // Checking for a nonzero total keeps the equality on the next line from passing
                // only because both sides are zero.
                Assert.NotEqual(Money.Zero, back.PricingPayment.PricingScheme.Total.Value);
                Assert.Equal(written.PricingPayment.PricingScheme.Total.Value, back.PricingPayment.PricingScheme.Total.Value);
                Assert.Equal(written.PricingPayment.PaymentScheme.TotalPaid.Value, back.PricingPayment.PaymentScheme.TotalPaid.Value);
            }
        }
    }
}
