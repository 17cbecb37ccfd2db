/*
 * Turns a private invoice and the reporter's contact into read-only values for a printed private
 * invoice. These cover the client and reporter address boxes, the order and delivery dates, the
 * case style, the transcript and attendance items, tax, and the deposit, refund and payment
 * records, plus the amount due. Everything is copied once in the constructor, and amounts are cast
 * to decimal.
 */
using System;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.ReportGen.Templates.ViewModels;
using ZALDERIX.Domain.Models.Settings.Invoices;

using ContactDisplayBase = ZALDERIX.Domain.Models.Settings.IContact<ZALDERIX.Domain.Models.Settings.Display>;

namespace ZALDERIX.ReportGen.Templates.Invoice.Private.ViewModels
{
    public sealed class PrivateInvoiceViewModel
    {
        public int InvoiceNumber { get; }
        public AddressBoxViewModel ClientAddress { get; }
        public AddressBoxViewModel ReporterAddress { get; }
        public DateTime DateOrdered { get; }
        public DateTime? DateDelivered { get; }
        public string CaseStyle { get; }
        public string Description { get; }
        public string TranscriptItemDescription { get; }
        public decimal TranscriptItemAmount { get; }
        public string AttendanceFeeDescription { get; }
        public decimal AttendanceFeeAmount { get; }
        public decimal PriceBeforeTax { get; }
        public decimal Tax { get; }
        public DateTime? DepositDate { get; }
        public string DepositCheck { get; }
        public decimal DepositAmount { get; }
        public DateTime? RefundDate { get; }
        public string RefundCheck { get; }
        public decimal RefundAmount { get; }
        public DateTime? PaymentDate { get; }
        public string PaymentCheck { get; }
        public decimal PaymentAmount { get; }
        public decimal TotalDue { get; }

        /// <summary>
        /// Only invoice and contact are checked for null. TaxId goes to the reporter box unchecked,
        /// and the omit flags apply to the reporter box only.
        /// </summary>
        public PrivateInvoiceViewModel(ZALDERIX.Domain.Models.Invoice.Private.PrivateInvoice invoice, ContactDisplayBase contact, string taxId, bool omitPhone, bool omitEmail, bool omitTaxId)
        {
            if (invoice == null)
                throw new ArgumentNullException(nameof(invoice));
            if (contact == null)
                throw new ArgumentNullException(nameof(contact));

            InvoiceNumber = invoice.Header.InvoiceNumber.Value;
            // The client box is built with both of its flags false.
            ClientAddress = new AddressBoxViewModel(invoice.Info.Client, false, false);
            ReporterAddress = new AddressBoxViewModel(contact, taxId, omitPhone, omitEmail, omitTaxId);
            DateOrdered = invoice.Header.OrderDate.Value;
            DateDelivered = invoice.Header.DeliveryDate.Value;
            // A blank or whitespace case number is dropped, and the friendly title is then used on
            // its own. For example, number "CV-12" with title "A v. B" gives "CV-12, A v. B".
            CaseStyle = (string.IsNullOrWhiteSpace(invoice.Info.CaseHeader.CaseNumber.Value) ? string.Empty : invoice.Info.CaseHeader.CaseNumber.Value + ", ") + invoice.Info.CaseHeader.TitleFriendlyName;
            Description = invoice.Info.Description.Value;

            var pricingScheme = invoice.PricingPayment.PricingScheme;
            TranscriptItemDescription = pricingScheme.TranscriptAmountItem.Description.Value;
            TranscriptItemAmount = (decimal)pricingScheme.TranscriptAmountItem.Total.Value;
            AttendanceFeeDescription = pricingScheme.AttendanceFeesItem.Description.Value;
            AttendanceFeeAmount = (decimal)pricingScheme.AttendanceFeesItem.Total.Value;
            PriceBeforeTax = (decimal)pricingScheme.PriceBeforeTax.Value;
            Tax = (decimal)pricingScheme.TotalTax.Value;

            var paymentScheme = invoice.PricingPayment.PaymentScheme;
            DepositDate = paymentScheme.Deposit.Date.Value;
            // Check numbers that are null become empty strings, while dates that are null stay
            // null. This lets the template tell an absent date from an empty check number.
            DepositCheck = paymentScheme.Deposit.CheckNumber.Value ?? string.Empty;
            DepositAmount = (decimal)paymentScheme.Deposit.Amount.Value;
            RefundDate = paymentScheme.Refund.Date.Value;
            RefundCheck = paymentScheme.Refund.CheckNumber.Value ?? string.Empty;
            RefundAmount = (decimal)paymentScheme.Refund.Amount.Value;
            PaymentDate = paymentScheme.Payment.Date.Value;
            PaymentCheck = paymentScheme.Payment.CheckNumber.Value ?? string.Empty;
            PaymentAmount = (decimal)paymentScheme.Payment.Amount.Value;
            // The amount due is read from the stored AmountDue, not worked out here from the
            // items, tax and payments above.
            TotalDue = (decimal)invoice.PricingPayment.AmountDue.Value;
        }
    }
}
