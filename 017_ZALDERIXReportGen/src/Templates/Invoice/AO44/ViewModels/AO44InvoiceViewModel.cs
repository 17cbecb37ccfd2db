/*
 * Turns a domain AO44 invoice, the reporter's contact and federal district data into a printable
 * model. The public constructor validates its inputs, then copies header, case, payment and
 * pricing values into read-only properties, converting amounts to decimal and replacing some
 * missing text with empty strings. Each delivery category becomes a PagePriceCategory holding
 * three Copy lines, and showAllRates flows down to Copy, where it decides whether rates print for
 * lines with no pages.
 */
using System;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.Templates.Invoice.AO44.ViewModels
{
    public class AO44InvoiceViewModel : PrintViewModelBase
    {
        /// <summary>
        /// Raw accounting classification; DCN prints nothing when it is null, empty or whitespace,
        /// and otherwise prefixes the label.
        /// </summary>
        private readonly string _dcn;

        public int InvoiceNumber { get; }

        public AddressBoxViewModel ClientAddress { get; }

        public AddressBoxViewModel ReporterAddress { get; }

        public string District { get; }

        public string DCN => string.IsNullOrWhiteSpace(_dcn) ? "" : "DCN: " + _dcn;

        public CaseKind CriminalCivil { get; }

        public DateTime DateOrdered { get; }

        public DateTime? DateDelivered { get; }

        private ICaseHeader InvoiceCaseHeader { get; }

        /// <summary>
        /// Built on each read from the stored case header as the case number, a comma and space,
        /// then the title's friendly name.
        /// </summary>
        public string CaseStyle => InvoiceCaseHeader.CaseNumber.Value + ", " + InvoiceCaseHeader.Title.Value.FriendlyName.Value;

        public string Description { get; }

        public DateTime? DepositDate { get; }

        public string DepositCheck { get; }

        public decimal DepositAmount { get; }

        public DateTime? RefundDate { get; }

        public string RefundCheck { get; }

        public decimal RefundAmount { get; }

        public DateTime? PaidDate { get; }

        public string PaidCheck { get; }

        public decimal PaidAmount { get; }

        public decimal CumulativeTax { get; }

        public string Signature { get; }

        public DateTime? SignatureDate { get; }

        public PagePriceCategory Ordinary { get; }

        public PagePriceCategory Day14 { get; }

        public PagePriceCategory Expedited { get; }

        public PagePriceCategory Day3 { get; }

        public PagePriceCategory Daily { get; }

        public PagePriceCategory Hourly { get; }

        public PagePriceCategory Realtime { get; }

        public string MiscellaneousDescription { get; }

        public decimal MiscellaneousCharge { get; }

        public decimal Subtotal { get; }

        public decimal LateDeliveryDiscount { get; }

        public decimal TotalDue { get; }

        /// <summary>
        /// Reachable only from derived types since it is protected; it sets just the two address
        /// boxes and leaves every other property at its default value.
        /// </summary>
        protected AO44InvoiceViewModel(AddressBoxViewModel clientAddress, AddressBoxViewModel reporterAddress)
        {
            ClientAddress = clientAddress ?? throw new ArgumentNullException(nameof(clientAddress));
            ReporterAddress = reporterAddress ?? throw new ArgumentNullException(nameof(reporterAddress));
        }

        /// <summary>
        /// invoice, contact and federalDistrictInformation must be non-null; taxId, signature and
        /// signatureDate are passed through as given, and the omit flags only shape the reporter
        /// address box.
        /// </summary>
        public AO44InvoiceViewModel(ZALDERIX.Domain.Models.Invoice.AO44Invoice invoice, IContact<Display> contact, FederalDistrictInformation federalDistrictInformation, string taxId, string signature, DateTime? signatureDate, bool omitPhone, bool omitEmail, bool omitTaxId, bool showAllRates)
        {
            if (invoice is null)
            {
                throw new ArgumentNullException(nameof(invoice));
            }

            if (contact is null)
            {
                throw new ArgumentNullException(nameof(contact));
            }

            if (federalDistrictInformation is null)
            {
                throw new ArgumentNullException(nameof(federalDistrictInformation));
            }

            InvoiceNumber = invoice.Header.InvoiceNumber.Value;
            InvoiceCaseHeader = invoice.Info.CaseHeader;

            ClientAddress = new AddressBoxViewModel(invoice.Info.Client, false, false);
            ReporterAddress = new AddressBoxViewModel(contact, taxId, omitPhone, omitEmail, omitTaxId);

            // The invoice's duty district code is looked up first; if the code is absent or
            // unknown, the duty district from federalDistrictInformation is used, and failing both
            // the district is empty.
            District = (invoice.Info.DutyDistrictCode.Value is string districtCode ? FederalDistricts.GetFederalDistrictFromCode(districtCode)?.FormalName : null)
                ?? federalDistrictInformation.DutyDistrict.AsNullable()?.FormalName
                ?? string.Empty;

            var scheme = invoice.PricingPayment.PaymentScheme;
            DepositDate = scheme.Deposit.Date.Value;
            DepositCheck = scheme.Deposit.CheckNumber.Value;
            DepositAmount = (decimal)scheme.Deposit.Amount.Value;

            RefundDate = scheme.Refund.Date.Value;
            RefundCheck = scheme.Refund.CheckNumber.Value;
            RefundAmount = (decimal)scheme.Refund.Amount.Value;

            PaidDate = scheme.Payment.Date.Value;
            PaidCheck = scheme.Payment.CheckNumber.Value;
            PaidAmount = (decimal)scheme.Payment.Amount.Value;

            Signature = signature;
            SignatureDate = signatureDate;

            var pricing = invoice.PricingPayment.PricingScheme;
            var pagePrices = pricing.PagePrices;
            Ordinary = new PagePriceCategory(pagePrices.OrdinaryPagePrices, showAllRates);
            Day14 = new PagePriceCategory(pagePrices.Day14PagePrices, showAllRates);
            Expedited = new PagePriceCategory(pagePrices.ExpeditedPagePrices, showAllRates);
            Day3 = new PagePriceCategory(pagePrices.Day3PagePrices, showAllRates);
            Daily = new PagePriceCategory(pagePrices.DailyPagePrices, showAllRates);
            Hourly = new PagePriceCategory(pagePrices.HourlyPagePrices, showAllRates);
            Realtime = new PagePriceCategory(pagePrices.RealtimePagePrices, showAllRates);

            // Sales tax and additional tax are combined into one figure, e.g. 12.50 and 2.00 give
            // 14.50.
            CumulativeTax = (decimal)(pricing.SalesTax.Value + pricing.AdditionalTax.Value);

            Description = invoice.Info.Description.Value ?? string.Empty;
            _dcn = invoice.Info.AccountingClassification.Value ?? string.Empty;
            // Only the domain Criminal value maps to Criminal; every other value prints as Civil.
            CriminalCivil = invoice.Info.CaseKind.Value == ZALDERIX.Domain.Models.Invoice.CaseKind.Criminal
                ? CaseKind.Criminal
                : CaseKind.Civil;

            DateOrdered = invoice.Header.OrderDate.Value;
            DateDelivered = invoice.Header.DeliveryDate.Value;

            MiscellaneousDescription = pricing.MiscellaneousCharge.Description.Value;
            MiscellaneousCharge = (decimal)pricing.MiscellaneousCharge.Total.Value;

            // Subtotal, discount and TotalDue are read from values the invoice already computed;
            // nothing here derives TotalDue from the subtotal.
            Subtotal = (decimal)pricing.PriceBeforeDiscount.Value;
            LateDeliveryDiscount = (decimal)pricing.LateDeliveryDiscount.Total.Value;

            TotalDue = (decimal)invoice.PricingPayment.AmountDue.Value;
        }
    }

    /// <summary>
    /// One delivery category's original, first-copy and second-copy lines plus the category total
    /// taken from the domain model.
    /// </summary>
    public sealed class PagePriceCategory
    {
        public Copy Original { get; }

        public Copy First { get; }

        public Copy Second { get; }

        public decimal Subtotal { get; }

        /// <summary>
        /// showRates is handed unchanged to each Copy; a null category throws
        /// ArgumentNullException.
        /// </summary>
        public PagePriceCategory(ZALDERIX.Domain.Models.Invoice.PagePriceCategory<PluralLineItem> category, bool showRates)
        {
            if (category is null)
            {
                throw new ArgumentNullException(nameof(category));
            }

            Original = new Copy(category.OriginalPagePrice, showRates);
            First = new Copy(category.FirstCopyPagePrice, showRates);
            Second = new Copy(category.SecondCopyPagePrice, showRates);
            Subtotal = (decimal)category.Total.Value;
        }
    }

    public sealed class Copy
    {
        public int Pages { get; }

        public string Price { get; }

        public decimal Subtotal { get; }

        public Copy(ILineItem item, bool showRate)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            Pages = item.Quantity.Value;
            Price = FormatRate(Pages, (decimal)item.UnitPrice.Value, showRate);
            Subtotal = (decimal)item.Total.Value;
        }

        /// <summary>
        /// With showRate set the rate is always formatted; otherwise it appears only when pages is
        /// above zero, so an unused line with a 3.65 rate prints blank.
        /// </summary>
        private string FormatRate(int pages, decimal rate, bool showRate)
        {
            // Custom format sections are positive;negative;zero: the empty middle section lets
            // negatives use the first pattern, and '#' renders zero as an empty string, so 3.5
            // gives "3.50" and 0 gives "".
            const string format = "0.00;;#";

            if (showRate) return rate.ToString(format);

            return pages > 0 ? rate.ToString(format) : string.Empty;
        }
    }
}
