using System;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel = ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Data.Tables.Invoice {
    public sealed class LA1034Invoice : PagePriceInvoice, IHasDistrictCode {
        [Column("DistrictCode")]
        public string DistrictCode { get; set; }

        /// <summary>
        /// Payment is rebuilt from PaidDate and from TotalPaid wrapped with Money.FromDecimal;
        /// SetPaymentScheme reverses this by casting the amount back to decimal.
        /// </summary>
        public override DomainModel.IPaymentScheme GetPaymentScheme () =>
            new DomainModel.SF1034PaymentScheme (
                new DomainModel.BasicPayment (
                    PaidDate, Money.FromDecimal (TotalPaid)),
                Forgiven, null);

        void SetPaymentScheme (DomainModel.SF1034PaymentScheme paymentScheme) {
            if (paymentScheme == null)
                throw new ArgumentNullException (nameof (paymentScheme));

            PaidDate = paymentScheme.Payment.Date.Value;
            TotalPaid = (decimal)paymentScheme.Payment.Amount.Value;
            Forgiven = paymentScheme.Forgiven.Value;
        }

        /// <summary>
        /// The labels passed here become line item descriptions: "30-Day" yields "30-Day Original",
        /// "30-Day First copy" and "30-Day Additional copy". The labels are not stored, so
        /// SetPricingScheme matches tiers by StandardPagePriceGroup property, not by label.
        /// </summary>
        public override DomainModel.PricingScheme GetPricingScheme () =>
            new DomainModel.SF1034PricingScheme (
                new DomainModel.StandardPagePriceGroup (
                    PagePriceGroup.Ordinary.GetPagePriceBlock ("30-Day"),
                    PagePriceGroup.Day14.GetPagePriceBlock ("14-Day"),
                    PagePriceGroup.Expedited.GetPagePriceBlock ("7-Day"),
                    PagePriceGroup.Day3.GetPagePriceBlock ("3-Day"),
                    PagePriceGroup.Daily.GetPagePriceBlock ("Next-Day"),
                    PagePriceGroup.Hourly.GetPagePriceBlock ("2-Hour"),
                    PagePriceGroup.Realtime.GetPagePriceBlock ("Realtime")),
                    PagePriceGroup.GetMiscellaneousChargeLineItem (),
                    LateDiscount);

        void SetPricingScheme (DomainModel.SF1034PricingScheme pricingScheme) {
            if (pricingScheme == null)
                throw new ArgumentNullException (nameof (pricingScheme));

            PagePriceGroup.SetPagePrices (pricingScheme.PagePrices);
            PagePriceGroup.SetMiscellaneousChargeLineItem (pricingScheme.MiscellaneousCharge);
            // Only the unit price of the late delivery discount is kept in LateDiscount.
            LateDiscount = (decimal)pricingScheme.LateDeliveryDiscount.UnitPrice.Value;
        }

        public void SetCaseHeader (PlaintiffDefendantCaseHeader caseHeader) =>
            SetPlaintiffDefendantCaseHeader (caseHeader);

        /// <summary>
        /// The casts hold because the overrides above always construct an SF1034PricingScheme and
        /// an SF1034PaymentScheme.
        /// </summary>
        public DomainModel.PricingPayment<DomainModel.SF1034PricingScheme, DomainModel.SF1034PaymentScheme> GetPricingPayment () =>
            new DomainModel.PricingPayment<DomainModel.SF1034PricingScheme, DomainModel.SF1034PaymentScheme> (
                (DomainModel.SF1034PricingScheme)GetPricingScheme (),
                (DomainModel.SF1034PaymentScheme)GetPaymentScheme());

        void SetPricingPayment (DomainModel.PricingPayment<DomainModel.SF1034PricingScheme, DomainModel.SF1034PaymentScheme> pricingPayment) {
            if (pricingPayment == null)
                throw new ArgumentNullException (nameof (pricingPayment));

            SetPricingScheme (pricingPayment.PricingScheme);
            SetPaymentScheme (pricingPayment.PaymentScheme);
        }

        public override DomainModel.IPricingPayment GetIPricingPayment () =>
            GetPricingPayment ();

        DomainModel.ProvidedToOfficeKind GetProvidedToOfficeKind () {
            switch (AttorneyDefender) {
            case AttorneyDefenderEnum.Attorney:
                return DomainModel.ProvidedToOfficeKind.Attorney;
            case AttorneyDefenderEnum.Defender:
                return DomainModel.ProvidedToOfficeKind.Defender;
            default:
                // Any unrecognised AttorneyDefender value reads as Attorney, whereas
                // SetProvidedToOfficeKind throws for an unrecognised kind.
                return DomainModel.ProvidedToOfficeKind.Attorney; // Default to attorney.
            }
        }

        void SetProvidedToOfficeKind (DomainModel.ProvidedToOfficeKind providedToOfficeKind) {
            switch (providedToOfficeKind) {
            case DomainModel.ProvidedToOfficeKind.Attorney:
                AttorneyDefender = AttorneyDefenderEnum.Attorney;
                break;
            case DomainModel.ProvidedToOfficeKind.Defender:
                AttorneyDefender = AttorneyDefenderEnum.Defender;
                break;
            default:
                throw new ArgumentOutOfRangeException (nameof (providedToOfficeKind));
            }
        }

        /// <summary>
        /// GetCaseKind throws InvalidOperationException when CriminalCivil is neither Criminal nor
        /// Civil, so building the info fails for such rows.
        /// </summary>
        public DomainModel.SF1034Info GetSF1034Info () =>
            new DomainModel.SF1034Info (
                DistrictCode,
                GetDomainInvoiceClient (),
                GetPlaintiffDefendantCaseHeader (),
                GetCaseKind (),
                GetProvidedToOfficeKind (),
                GetAppealInfo (),
                DCNClassification,
                TranscriptDescription);

        void SetSF1034Info (DomainModel.SF1034Info info) {
            if (info == null)
                throw new ArgumentNullException (nameof (info));

            DistrictCode = info.DutyDistrictCode.Value;
            // Also sets ClientId from the client's LinkedClientId before the address fields are
            // copied.
            SetInvoiceClient (info.Client);
            SetPlaintiffDefendantCaseHeader (info.CaseHeader);
            SetCaseKind (info.CaseKind.Value);
            SetProvidedToOfficeKind (info.ProvidedToOfficeKind.Value);
            SetAppealInfo (info.AppealInfo);
            DCNClassification = info.AccountingClassification.Value;
            TranscriptDescription = info.Description.Value;
        }

        /// <summary>
        /// Uses the row's Id. FromDomainModel copies no id back, so an entity it creates keeps its
        /// default Id of zero.
        /// </summary>
        public DomainModel.SF1034Voucher ToDomainModel () =>
            new DomainModel.SF1034Voucher (Id, GetHeader (), GetSF1034Info (), GetPricingPayment ());

        public static LA1034Invoice FromDomainModel (DomainModel.SF1034Voucher voucher,  LA1034Invoice existingEntity = null) {
            if (voucher == null)
                throw new ArgumentNullException (nameof (voucher));

            // With no existing entity, a new one is created whose constructors set both dates to
            // today and create an empty InvoiceClient and PagePriceGroup; the setters below then
            // overwrite those values.
            if (existingEntity == null)
                existingEntity = new LA1034Invoice ();

            existingEntity.SetHeader (voucher.Header);
            existingEntity.SetSF1034Info (voucher.Info);
            existingEntity.SetPricingPayment (voucher.PricingPayment);

            return existingEntity;
        }

        public override DomainModel.IInvoice AsDomainInvoice () =>
            ToDomainModel ();
    }
}
