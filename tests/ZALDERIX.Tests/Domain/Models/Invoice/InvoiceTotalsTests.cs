/*
 * Checks how the invoice models derive totals from entered values for the AO44, CJA24, SF1034 and
 * private kinds: page counts, line totals, discounts, sales tax rounded to the cent, payments and
 * amount due. Each test sets inputs through the models' Value properties and then reads the
 * derived values, so the totals must follow the inputs without any explicit recalculation call.
 * Other tests cover edge rules: a range stop below its start, a negative page count, a negative
 * tax rate, forgiving a balance, and a header with a negative invoice number.
 */
using System;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;

namespace ZALDERIX.Tests.Domain.Models.Invoice
{
    public class InvoiceTotalsTests
    {
        [Fact]
        public void AO44_totals_pages_charges_discount_rounded_tax_and_payments()
        {
            var invoice = new AO44Invoice();
            var pricing = invoice.PricingPayment.PricingScheme;
            pricing.PagePrices.OrdinaryPagePrices.OriginalPagePrice.UnitPrice.Value = 4.55m;
            pricing.PagePrices.OrdinaryPagePrices.OriginalPagePrice.Quantity.Value = 2;
            pricing.PagePrices.Day14PagePrices.FirstCopyPagePrice.UnitPrice.Value = 0.50m;
            pricing.PagePrices.Day14PagePrices.FirstCopyPagePrice.Quantity.Value = 4;
            pricing.MiscellaneousCharge.UnitPrice.Value = 1.00m;
            pricing.LateDeliveryDiscount.UnitPrice.Value = 2.00m;
            pricing.SalesTaxRate.Value = 0.05m;
            var payments = invoice.PricingPayment.PaymentScheme;
            payments.Deposit.Amount.Value = 5m;
            payments.Refund.Amount.Value = 1m;
            payments.Payment.Amount.Value = 2m;

            // Pages are 2 originals plus 4 first copies, so 6. The price is 4.55 × 2 + 0.50 × 4 +
            // the 1.00 charge − the 2.00 discount = 10.10, which taxed at 5 % gives 0.505.
            Assert.Equal(6, pricing.PageCount.Value);
            Assert.Equal((Money)10.10m, pricing.PriceBeforeTax.Value);
            Assert.Equal((Money)0.51m, pricing.SalesTax.Value); // 0.505 rounds away from zero
            Assert.Equal((Money)10.61m, pricing.Total.Value);
            // Paid is the 5 deposit plus the 2 payment less the 1 refund, which is 6, leaving
            // 10.61 − 6 = 4.61 due.
            Assert.Equal((Money)6m, payments.TotalPaid.Value);
            Assert.Equal((Money)4.61m, ((IInvoice)invoice).PricingPayment.AmountDue.Value);
        }

        [Fact]
        public void Forgiving_the_rest_moves_it_from_amount_due_to_forgiven_amount()
        {
            var pricingPayment = new PrivateInvoice().PricingPayment;
            pricingPayment.PricingScheme.TranscriptAmountItem.UnitPrice.Value = 100m;
            pricingPayment.PaymentScheme.Payment.Amount.Value = 40m;

            Assert.Equal((Money)60m, pricingPayment.AmountDue.Value);
            // Forgiving moves the 100 − 40 = 60 still owed out of the amount due and into the
            // forgiven amount.
            pricingPayment.PaymentScheme.Forgiven.Value = true;
            Assert.Equal(Money.Zero, pricingPayment.AmountDue.Value);
            Assert.Equal((Money)60m, pricingPayment.ForgivenAmount.Value);
        }

        [Fact]
        public void CJA24_totals_page_ranges_with_apportioned_original()
        {
            var voucher = new CJA24Voucher();
            var pricing = voucher.PricingPayment.PricingScheme;
            var original = pricing.PagePrices.OriginalPagePrice.LineItem;
            original.PageStart.Value = 1;
            original.PageStop.Value = 10;
            original.UnitPrice.Value = 4m;
            var copy = pricing.PagePrices.FirstCopyPagePrice.LineItem;
            copy.PageStart.Value = 1;
            copy.PageStop.Value = 10;
            copy.UnitPrice.Value = 1m;
            pricing.PricingAuthorization.ApportionmentAuthorization.Apportionment.Value = 0.25m;
            voucher.PricingPayment.PaymentScheme.Payment.Amount.Value = 5m;

            // Each range covers pages 1 to 10, so the two ranges give 20 pages. The copy range
            // adds 10 × 1 to the apportioned original of 10, for a total of 20 with no tax, and
            // the 5 payment leaves 15 due.
            Assert.Equal(20, pricing.PageCount.Value);
            Assert.Equal((Money)10m, pricing.PagePrices.OriginalPagePrice.Total.Value); // a quarter of 40
            Assert.Equal((Money)20m, pricing.Total.Value);
            Assert.Equal(Money.Zero, pricing.TotalTax.Value);
            Assert.Equal((Money)15m, voucher.PricingPayment.AmountDue.Value);
        }

        [Fact]
        public void A_page_range_stop_below_its_start_collapses_to_one_page()
        {
            var item = new RangedLineItem("Original", 5, 8, 2m);
            // Lowering the stop to 3, below the start of 5, pulls the start down to 3, so the
            // range holds one page at the unit price of 2.
            item.PageStop.Value = 3;

            Assert.Equal(3, item.PageStart.Value);
            Assert.Equal(1, item.Quantity.Value);
            Assert.Equal((Money)2m, item.Total.Value);
        }

        [Fact]
        public void SF1034_totals_without_tax_and_lists_only_populated_articles()
        {
            var voucher = new SF1034Voucher();
            var pricing = voucher.PricingPayment.PricingScheme;
            pricing.PagePrices.DailyPagePrices.OriginalPagePrice.UnitPrice.Value = 2m;
            pricing.PagePrices.DailyPagePrices.OriginalPagePrice.Quantity.Value = 3;
            pricing.MiscellaneousCharge.UnitPrice.Value = 4m;
            pricing.LateDeliveryDiscount.UnitPrice.Value = 1m;
            voucher.PricingPayment.PaymentScheme.Payment.Amount.Value = 9m;

            // 3 pages at 2, plus the 4 charge, less the 1 discount, gives 9 with no tax. The three
            // populated articles match the three lines given a price, and the 9 payment clears the
            // balance.
            Assert.Equal((Money)9m, pricing.Total.Value);
            Assert.Equal(3, pricing.PopulatedArticleItems.Count);
            Assert.Equal(Money.Zero, voucher.PricingPayment.AmountDue.Value);
        }

        [Fact]
        public void Private_totals_items_tax_and_additional_tax_and_never_a_negative_rate()
        {
            var pricing = new PrivatePricingScheme(new SingularLineItem("Transcript", 100m), new SingularLineItem("Fees", 50m), 0.07m, 0.25m);

            // The 100 transcript and 50 fees make 150. Tax is 150 × 0.07 = 10.50 plus the 0.25
            // additional tax, so 10.75.
            Assert.Equal((Money)150m, pricing.PriceBeforeTax.Value);
            Assert.Equal((Money)10.75m, pricing.TotalTax.Value);
            Assert.Equal((Money)160.75m, pricing.Total.Value);
            // A negative rate adds no rate tax, so the total is the 150 plus only the 0.25
            // additional tax.
            pricing.SalesTaxRate.Value = -0.07m;
            Assert.Equal((Money)150.25m, pricing.Total.Value);
        }

        [Fact]
        public void AO44_copying_case_info_from_an_appeal_voucher_marks_it_an_appeal()
        {
            var voucher = new CJA24Voucher();
            voucher.Info.AppealInfo.IsAnAppeal.Value = true;
            voucher.Info.AppealInfo.DueDate.Value = new DateTime(2024, 3, 1);
            voucher.Info.DocketReference.Appeals.Value = "24-1234";
            var invoice = new AO44Invoice();

            // The voucher's appeal flag, due date and appeals docket number become the AO44 appeal
            // condition and its appeal info.
            invoice.CopyFrom(voucher, new CopyInvoiceOptions());

            Assert.Equal(AO44ProvidedUnderConditionKind.Appeal, invoice.Info.ProvidedUnderCondition.Condition.Value);
            Assert.True(((IInvoice)invoice).AppealInfo.IsAnAppeal.Value);
            Assert.Equal("24-1234", invoice.Info.ProvidedUnderCondition.AppealInfo.CaseNumber.Value);
            Assert.Equal(new DateTime(2024, 3, 1), invoice.Info.ProvidedUnderCondition.AppealInfo.DueDate.Value);
        }

        [Fact]
        public void A_negative_page_count_is_reset_to_zero_and_charges_nothing()
        {
            var item = new PluralLineItem("Original", 3m, 2);
            // Setting −3 pages stores 0, so the item charges nothing and counts as empty.
            item.Quantity.Value = -3;

            Assert.Equal(0, item.Quantity.Value);
            Assert.Equal(Money.Zero, item.Total.Value);
            Assert.True(item.IsEmpty.Value);
        }

        [Fact]
        public void Header_rejects_a_negative_invoice_number()
        {
            // The −1 is the invoice number. Creating and building an AO44 header with it must
            // throw ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new HeaderBuilder(DateTime.Today, -1, DateTime.Today, null).Build(InvoiceKind.AO44));
        }
    }
}
