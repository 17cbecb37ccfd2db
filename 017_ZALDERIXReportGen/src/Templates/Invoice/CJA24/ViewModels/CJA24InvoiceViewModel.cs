/*
 * Turns a CJA24 voucher, the reporter's contact, the voucher options, the tax identifiers and the
 * federal district data into read-only values for a CJA24 form. The main constructor reads
 * everything once and does not keep the source objects. Static helpers turn domain enums into
 * display labels or the nested view enums, and each of them throws EnumCaseNotImplementedException
 * on a value it does not list. CJA24Line wraps each of the three page-price lines: original, first
 * copy and second copy. The parameterless constructor chains to the main one using freshly built
 * default objects.
 */
using System;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.ReportGen.Templates.ViewModels;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;


using ContactDisplayBase = ZALDERIX.Domain.Models.Settings.IContact<ZALDERIX.Domain.Models.Settings.Display>;

namespace ZALDERIX.ReportGen.Templates.Invoice.CJA24.ViewModels
{
    public sealed class CJA24InvoiceViewModel
        : PrintViewModelBase
    {
        public int InvoiceNumber { get; }
        public string PersonRepresented { get; }
        public string MagistrateCaseNumber { get; }
        public string DistrictCaseNumber { get; }
        public string AppealCaseNumber { get; }
        public string OtherCaseNumber { get; }
        public string Plaintiff { get; }
        public string Defendant { get; }

        public string RepresentationType { get; }
        public string OffensesCharged { get; }
        public string TranscriptUsedDescription { get; }
        public string TranscriptDescription { get; }

        public decimal ApportionmentPercentage { get; }
        public string ApportionedWith { get; }

        public bool ProsecutionOpeningStatements { get; }
        public bool ProsecutionArgument { get; }
        public bool ProsecutionRebuttalArguments { get; }
        public bool DefendantOpeningStatements { get; }
        public bool DefendantArgument { get; }
        public bool VoirDire { get; }
        public bool JuryInstructions { get; }
        public bool CommercialDuplication { get; }
        public CJA24DeliveryType DeliveryType { get; }

        public AddressBoxViewModel ReporterAddress { get; }
        public string DistrictCode { get; }

        public string PaymentCategory { get; }
        public string RepresenteeType { get; }
        public string AttorneyName { get; }
        public string AttorneyPhone { get; }

        public CJA24Line FirstCopy { get; }
        public CJA24Line SecondCopy { get; }
        public CJA24Line Original { get; }

        public string MiscellaneousDescription { get; }
        public decimal MiscellaneousCharge { get; }
        public decimal TotalClaimed { get; }

        public string PayeeId { get; }

        public CJA24ProvidedType ProvidedType { get; }

        public string Signature { get; }
        public DateTime? SignatureDate { get; }

        /// <summary>
        /// Every omit flag is false here. Whether this succeeds depends on the Value members of the
        /// newly constructed default objects, because the main constructor dereferences them
        /// straight away.
        /// </summary>
        public CJA24InvoiceViewModel()
            : this(
                new CJA24Voucher(), 
                new PersonalContact(), 
                new CJA24VoucherOptions(), 
                new TaxIdentifiers(), 
                new FederalDistrictInformation(),
                false,
                false,
                false
            )
        {
        }

        /// <summary>
        /// Only contact, taxIdentifiers and federalDistrictInformation are checked for null here.
        /// Voucher and invoiceOptions are dereferenced directly. If a helper throws, the whole
        /// construction fails and no partially filled model is returned.
        /// </summary>
        public CJA24InvoiceViewModel(
            CJA24Voucher voucher, 
            ContactDisplayBase contact, 
            CJA24VoucherOptions invoiceOptions,  
            TaxIdentifiers taxIdentifiers,
            FederalDistrictInformation federalDistrictInformation,
            bool omitPhone, 
            bool omitEmail, 
            bool omitTaxId
        )
        {
            if (contact == null)
                throw new ArgumentNullException(nameof(contact));
            if (taxIdentifiers == null)
                throw new ArgumentNullException(nameof(taxIdentifiers));
            if (federalDistrictInformation == null)
                throw new ArgumentNullException(nameof(federalDistrictInformation));

            // A null attorney name becomes an empty string. The phone is converted with ToString
            // and has no empty-string fallback.
            AttorneyName = voucher.Info.ClientInfo.Client.Name.Value ?? string.Empty;
            AttorneyPhone = voucher.Info.ClientInfo.Client.Address.Phone.Value.ToString();
            // The delivery kind is passed on as a nullable value, so a missing kind becomes
            // CJA24DeliveryType.None instead of throwing.
            DeliveryType = GetDeliveryType(voucher.PricingPayment.PricingScheme.PricingAuthorization.DeliveryKind.Value);

            var authorization = voucher.Info.Authorization;
            ProsecutionOpeningStatements = authorization.ProsecutionOpeningStatement.Value;
            ProsecutionArgument = authorization.ProsecutionArgument.Value;
            ProsecutionRebuttalArguments = authorization.ProsecutionRebuttal.Value;
            DefendantOpeningStatements = authorization.DefenseOpeningStatement.Value;
            DefendantArgument = authorization.DefenseArgument.Value;
            VoirDire = authorization.VoirDire.Value;
            JuryInstructions = authorization.JuryInstructions.Value;
            CommercialDuplication = authorization.CommercialDuplicationWillImpedeDelivery.Value;

            // The stored apportionment is scaled by 100 for display. For example, 0.25 becomes 25.
            ApportionmentPercentage =
                voucher.PricingPayment.PricingScheme.PricingAuthorization.ApportionmentAuthorization.Apportionment.Value 
                    * 100;
            ApportionedWith = voucher.PricingPayment.PricingScheme.PricingAuthorization.ApportionmentAuthorization.ApportionmentRecipient.Value;

            // The tax id shown in the reporter box is chosen by invoiceOptions.TaxIdKind. This
            // choice is independent of how PayeeId is chosen below.
            ReporterAddress = GetAddressBoxViewModel(invoiceOptions, taxIdentifiers, contact, omitPhone, omitEmail, omitTaxId);

            // The voucher's own district code wins. If it is null, the code comes from the
            // configured duty district, through AsNullable, when one is set. Otherwise the value
            // is an empty string.
            DistrictCode =
                voucher.Info.DutyDistrictCode.Value
                ?? federalDistrictInformation.DutyDistrict.AsNullable()?.Code
                ?? string.Empty;

            TotalClaimed = (decimal) voucher.PricingPayment.PricingScheme.Total.Value;
            // Each page-price line is wrapped as it is. CJA24Line throws if any of them is null.
            var pagePrices = voucher.PricingPayment.PricingScheme.PagePrices;
            Original = new CJA24Line(pagePrices.OriginalPagePrice);
            FirstCopy = new CJA24Line(pagePrices.FirstCopyPagePrice);
            SecondCopy = new CJA24Line(pagePrices.SecondCopyPagePrice);

            // When omitTaxId is true, the AO employee id is always used, even if it is empty.
            // Otherwise an empty or null AO employee id falls back to the SSN. For example, with
            // omitTaxId false and AOEmployeeId "", the SSN is used.
            PayeeId = omitTaxId
                ? taxIdentifiers.AOEmployeeId.Value
                : string.IsNullOrEmpty(taxIdentifiers.AOEmployeeId.Value)
                    ? taxIdentifiers.SSN.Value
                    : taxIdentifiers.AOEmployeeId.Value;

            InvoiceNumber = voucher.Header.InvoiceNumber.Value;
            // Every case and docket text field is turned from null into an empty string, so the
            // template never receives null for these fields.
            PersonRepresented = voucher.Info.Representation.CaseInfo.PersonRepresented.Value ?? string.Empty;
            MagistrateCaseNumber = voucher.Info.DocketReference.Magistrate.Value ?? string.Empty;
            DistrictCaseNumber = voucher.Info.DocketReference.District.Value ?? string.Empty;
            AppealCaseNumber = voucher.Info.DocketReference.Appeals.Value ?? string.Empty;
            OtherCaseNumber = voucher.Info.DocketReference.Other.Value ?? string.Empty;
            Plaintiff = voucher.Info.Representation.CaseInfo.CaseTitle.Plaintiff.Value ?? string.Empty;
            Defendant = voucher.Info.Representation.CaseInfo.CaseTitle.Defendant.Value ?? string.Empty;

            // The representation type is printed as the enum member's name, not as a mapped label.
            RepresentationType = GetRepresentationType(voucher.Info.Representation.RepresentationType.Value);
            OffensesCharged = voucher.Info.Representation.OffensesCharged.Value ?? string.Empty;
            TranscriptUsedDescription = voucher.Info.ProceedingDescription.Value ?? string.Empty;
            TranscriptDescription = voucher.Info.TranscriptDescription.Value ?? string.Empty;

            // Both of these mappings throw for enum values that are not listed in their switch.
            PaymentCategory = GetPaymentCategory(voucher.Info.Representation.PaymentCategory.Value);
            RepresenteeType = GetRepresenteeType(voucher.Info.Representation.TypePersonRepresented.Value);

            var misc = voucher.PricingPayment.PricingScheme.MiscellaneousCharge;
            // Unlike the case text fields, the miscellaneous description is not turned into an
            // empty string when it is null.
            MiscellaneousDescription = misc.Description.Value;
            MiscellaneousCharge = (decimal)misc.Total.Value;

            ProvidedType = GetProvidedType(voucher.Info.ClientInfo.ClientStatus.Value);

            Signature = invoiceOptions.SignatureOptions.Signature.Value;
            // Today takes the local date at the moment of construction. Entry and Delivery copy
            // the dates from the voucher header. None leaves the date empty. Any other value
            // throws.
            switch (invoiceOptions.SignatureOptions.SignatureDateKind.Value)
            {
                case SignatureDateKind.Today:
                    SignatureDate = DateTime.Today;
                    break;
                case SignatureDateKind.Entry:
                    SignatureDate = voucher.Header.EntryDate.Value;
                    break;
                case SignatureDateKind.Delivery:
                    SignatureDate = voucher.Header.DeliveryDate.Value;
                    break;
                case SignatureDateKind.None:
                    SignatureDate = null;
                    break;
                default:
                    throw new EnumCaseNotImplementedException(invoiceOptions.SignatureOptions.SignatureDateKind.Value);
            }
        }


        #region Helper Enums and Classes

        /// <summary>
        /// Presents one apportioned page-range line as a page span, a page count, a rate, a
        /// subtotal, an apportionment and a total.
        /// </summary>
        public sealed class CJA24Line
        {
            /// <summary>
            /// The span is shown only when the subtotal is not exactly zero. For example, start 1,
            /// end 40 and subtotal 120 gives "1 to 40", while subtotal 0 gives an empty string.
            /// </summary>
            public string Range =>
                Subtotal != 0.00M
                    ? $"{_start} to {_end}"
                    : string.Empty;

            public int Pages { get; }
            /// <summary>
            /// The rate reads as 0 whenever the page count is zero or negative, so ShowRate hides
            /// it. For example, 0 pages at a stored rate of 3.65 gives Rate 0 and ShowRate false.
            /// </summary>
            public decimal Rate => Pages <= 0 ? 0.00M : _rate;
            public decimal Subtotal { get; }
            public decimal Apportionment { get; }
            public decimal Total { get; }
            public bool ShowRate => Rate != 0.00M;

            private readonly int _start;
            private readonly int _end;
            private readonly decimal _rate;

            /// <summary>
            /// Page bounds, count, rate and subtotal come from the inner line item. Apportionment
            /// and Total come from the apportioned wrapper. Each numeric value is cast explicitly
            /// to decimal.
            /// </summary>
            public CJA24Line(ApportionedLineItem<RangedLineItem> item)
            {
                if (item == null)
                    throw new ArgumentNullException(nameof(item));

                _start = item.LineItem.PageStart.Value;
                _end = item.LineItem.PageStop.Value;
                Pages = item.LineItem.Quantity.Value;
                _rate = (decimal)item.LineItem.UnitPrice.Value;
                Subtotal = (decimal)item.LineItem.Total.Value;
                Apportionment = (decimal)item.ApportionedAmount.Value;
                Total = (decimal)item.Total.Value;
            }
        }

        /// <summary>
        /// Returns a human-readable label for each listed value, splitting words where the enum
        /// name joins them, as in "Adult Defendant".
        /// </summary>
        private static string GetRepresenteeType(CJA24TypePersonRepresented type)
        {
            switch (type)
            {
                case CJA24TypePersonRepresented.AdultDefendant:
                    return "Adult Defendant";
                case CJA24TypePersonRepresented.JuvenileDefendant:
                    return "Juvenile Defendant";
                case CJA24TypePersonRepresented.Appellant:
                    return "Appellant";
                case CJA24TypePersonRepresented.Appellee:
                    return "Appellee";
                case CJA24TypePersonRepresented.Other:
                    return "Other";
                default:
                    throw new EnumCaseNotImplementedException(type);
            }
        }

        /// <summary>
        /// ToString gives the member name unchanged, so this never throws. A numeric value with no
        /// matching member is printed as its number.
        /// </summary>
        private static string GetRepresentationType(CJA24RepresentationType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// This is the only mapping here that changes spacing, with PettyOffense shown as "Petty
        /// Offense".
        /// </summary>
        private static string GetPaymentCategory(CJA24PaymentCategory category)
        {
            switch (category)
            {
                case CJA24PaymentCategory.Appeal:
                    return "Appeal";
                case CJA24PaymentCategory.Felony:
                    return "Felony";
                case CJA24PaymentCategory.Misdemeanor:
                    return "Misdemeanor";
                case CJA24PaymentCategory.PettyOffense:
                    return "Petty Offense";
                case CJA24PaymentCategory.Other:
                    return "Other";
                default:
                    throw new EnumCaseNotImplementedException(category);
            }
        }

        /// <summary>
        /// Chooses the tax id from TaxIdKind, checking AO employee id, then SSN, then EIN. Any
        /// other kind gives an empty string. The omit flags are passed through unchanged to the
        /// address box.
        /// </summary>
        private static AddressBoxViewModel GetAddressBoxViewModel(CJA24VoucherOptions options, TaxIdentifiers taxIdentifiers, ContactDisplayBase contact, bool omitPhone, bool omitEmail, bool omitTaxId)
        {
            var taxId =
                options.TaxIdKind.Value == CJA24TaxIdKind.AOEmployeeId
                    ? taxIdentifiers.AOEmployeeId.Value
                    : options.TaxIdKind.Value == CJA24TaxIdKind.SSN
                        ? taxIdentifiers.SSN.Value
                        : options.TaxIdKind.Value == CJA24TaxIdKind.EIN
                            ? taxIdentifiers.EIN.Value
                            : string.Empty;

            return new AddressBoxViewModel(contact, taxId, omitPhone, omitEmail, omitTaxId);
        }

        /// <summary>
        /// A null kind maps to None. Each defined kind maps to the view enum member of the same
        /// name, and anything else throws.
        /// </summary>
        private static CJA24DeliveryType GetDeliveryType(CJA24DeliveryKind? kind)
        {
            if (!kind.HasValue)
                return CJA24DeliveryType.None;

            switch (kind.Value)
            {
                case CJA24DeliveryKind.Day14:
                    return CJA24DeliveryType.Day14;
                case CJA24DeliveryKind.Expedited:
                    return CJA24DeliveryType.Expedited;
                case CJA24DeliveryKind.Day3:
                    return CJA24DeliveryType.Day3;
                case CJA24DeliveryKind.Daily:
                    return CJA24DeliveryType.Daily;
                case CJA24DeliveryKind.Hourly:
                    return CJA24DeliveryType.Hourly;
                case CJA24DeliveryKind.Realtime:
                    return CJA24DeliveryType.Realtime;
                default:
                    throw new EnumCaseNotImplementedException(kind);
            }
        }

        /// <summary>
        /// Turns the client's status into the kind of party the transcript was provided to.
        /// </summary>
        private static CJA24ProvidedType GetProvidedType(CJA24ClientStatus kind)
        {
            switch (kind)
            {
                case CJA24ClientStatus.PanelAttorney:
                    return CJA24ProvidedType.Panel;
                case CJA24ClientStatus.RetainedAttorney:
                    return CJA24ProvidedType.Retained;
                case CJA24ClientStatus.ProSe:
                    return CJA24ProvidedType.ProSe;
                case CJA24ClientStatus.LegalOrganization:
                    return CJA24ProvidedType.LegalOrg;
                default:
                    throw new EnumCaseNotImplementedException(kind);
            }
        }

        /// <summary>
        /// None has no matching delivery kind and is produced only when the voucher gives no
        /// delivery kind.
        /// </summary>
        public enum CJA24DeliveryType
        {
            None,
            Day14,
            Expedited,
            Day3,
            Daily,
            Hourly,
            Realtime
        }

        public enum CJA24ProvidedType
        {
            Panel,
            Retained,
            ProSe,
            LegalOrg
        }
        #endregion
    }
}
