/*
 * Flattens an SF1034 voucher, the payee's contact, an EIN, payee signature details and federal
 * district data into get-only properties that a print template reads. The constructor does all the
 * work, and nothing changes afterward except LineItems. LineItems is a deferred LINQ projection,
 * so it maps the voucher's current item collection again each time it is enumerated. Most optional
 * text values fall back to an empty string, so the template can print them without null checks.
 * EIN and CaseTitle are passed through as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.Templates.Invoice.SF1034.ViewModels
{
    public sealed class SF1034VoucherViewModel : PrintViewModelBase
    {
        public int VoucherNumber { get; }
        public DateTime EntryDate { get; }
        public string RequisitionNumber { get; }
        public string FederalDistrictCode { get; }
        public AddressBoxViewModel ClientAddress { get; }
        public AddressBoxViewModel PayeeAddress { get; }
        public string EIN { get; }
        public DateTime OrderDate { get; }
        public DateTime? DeliveryDate { get; }
        public string CaseNumber { get; }
        public string CaseTitle { get; }
        public string TranscriptDescription { get; }
        public IEnumerable<ILineItemViewModel> LineItems { get; }
        public decimal Total { get; }
        public string Approver { get; }
        public string ApproverTitle { get; }
        public string CertifyingOfficer { get; }
        public string CertifyingOfficerTitle { get; }
        public string PerName { get; }
        public string PerTitle { get; }

        public SF1034VoucherViewModel(ZALDERIX.Domain.Models.Invoice.SF1034Voucher voucher, IContact<Display> contact, string ein,
            SF1034AttorneyPayeeInfo payeeInfo, FederalDistrictInformation federalDistrictInformation)
        {
            // Only voucher, contact and payeeInfo are checked here. ein is stored as given.
            // federalDistrictInformation is read only when the voucher carries no district code of
            // its own.
            if (voucher == null) throw new ArgumentNullException(nameof(voucher));
            if (contact == null) throw new ArgumentNullException(nameof(contact));
            if (payeeInfo == null) throw new ArgumentNullException(nameof(payeeInfo));

            PayeeAddress = new AddressBoxViewModel(contact, string.Empty, true, true, true);
            ClientAddress = new AddressBoxViewModel(voucher.Info.Client, true, true);
            EIN = ein;

            VoucherNumber = voucher.Header.InvoiceNumber.Value;
            EntryDate = voucher.Header.EntryDate.Value;

            RequisitionNumber = voucher.Info.AccountingClassification.Value ?? string.Empty;
            // The district code is chosen from three sources in order: the voucher's own code,
            // then the code of the district information's duty district, then an empty string. For
            // example, if the voucher has no code and no duty district is set, the result is "".
            FederalDistrictCode = voucher.Info.DutyDistrictCode.Value ?? federalDistrictInformation.DutyDistrict.AsNullable()?.Code ?? string.Empty;

            OrderDate = voucher.Header.OrderDate.Value;
            DeliveryDate = voucher.Header.DeliveryDate.Value;

            CaseNumber = voucher.Info.CaseHeader.CaseNumber.Value ?? string.Empty;
            CaseTitle = voucher.Info.CaseHeader.Title.FriendlyName.Value;
            TranscriptDescription = voucher.Info.Description.Value ?? string.Empty;

            // Each SingularLineItem becomes the short row, and every other ILineItem becomes the
            // full row. Because Select is deferred, the new row objects are built again on each
            // enumeration, and constructor exceptions surface only then.
            LineItems = voucher.PricingPayment.PricingScheme.PopulatedArticleItems.Items.Select<ILineItem, ILineItemViewModel>(i =>
            {
                if (i is SingularLineItem)
                {
                    return new SingularLineItemViewModel(i);
                }
                return new PageLineItemViewModel(i);
            });
            // Total is read from the pricing scheme's own total, not summed from LineItems.
            Total = (decimal)voucher.PricingPayment.PricingScheme.Total.Value;

            // The six signature-block values each default to an empty string when unset.
            Approver = payeeInfo.Approver.Value ?? string.Empty;
            ApproverTitle = payeeInfo.ApproverTitle.Value ?? string.Empty;
            CertifyingOfficer = payeeInfo.CertifyingOfficer.Value ?? string.Empty;
            CertifyingOfficerTitle = payeeInfo.CertifyingOfficerTitle.Value ?? string.Empty;
            PerName = payeeInfo.PerName.Value ?? string.Empty;
            PerTitle = payeeInfo.PerTitle.Value ?? string.Empty;
        }
    }
}
