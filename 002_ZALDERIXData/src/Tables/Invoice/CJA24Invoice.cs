/*
 * Converts a CJA-24 transcript voucher between the flat, one-column-per-field row kept by the data
 * layer and the nested CJA24Voucher domain model. GetDomainModel reads the voucher by building
 * header, info and pricing/payment objects from the stored properties. SetDomainModel writes it by
 * walking the same objects in header, info, pricing/payment order and copying each wrapped Value
 * back into a property. Most enum columns have a pair of switch methods that translate to and from
 * a matching domain enum, and either direction throws NotImplementedException on a value that has
 * no case. Page-range helpers derive copy and page totals from the stored start and end numbers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Data.Tables.Invoice
{
    /// <summary>
    /// Besides its own columns, the class reads and writes inherited invoice members such as
    /// CaseNo, AppealCaseNo, PaidDate, TotalPaid, Forgiven and TranscriptDescription. Because the
    /// class is sealed, GetPricingScheme and GetPaymentScheme cannot be overridden again, so the
    /// downcasts in GetPricingPayment always see the concrete types built here.
    /// </summary>
    public sealed class CJA24Invoice : Invoice, IHasDistrictCode
    {
        /// <summary>
        /// Maps to the column named DistrictCode. It also satisfies IHasDistrictCode and is filled
        /// from the voucher's DutyDistrictCode in SetInfo.
        /// </summary>
        [Column("DistrictCode")]
        public string DistrictCode { get; set; }

        /// <summary>
        /// Free-text person name, carried through CJA24CaseInfo next to the case title that comes
        /// from inherited fields.
        /// </summary>
        public string PersonRepresented { get; set; }

        /// <summary>
        /// One of four docket numbers; with the inherited CaseNo and AppealCaseNo and with
        /// OtherCaseNo it makes up the CJA24DocketReference.
        /// </summary>
        public string MagistrateCaseNo { get; set; }

        public string OtherCaseNo { get; set; }

        /// <summary>
        /// GetPaymentCategory and SetPaymentCategory translate this value one-to-one with
        /// CJA24PaymentCategory.
        /// </summary>
        public PaymentCategoryEnum PaymentCategory { get; set; }

        /// <summary>
        /// GetTypePersonRepresented translates this to CJA24TypePersonRepresented and
        /// SetTypePersonRepresented translates it back.
        /// </summary>
        public RepresenteeTypeEnum RepresenteeType { get; set; }

        /// <summary>
        /// Each member maps to the CJA24RepresentationType member of the same two-letter name, in
        /// both directions.
        /// </summary>
        public RepresentationTypeEnum RepresentationType { get; set; }

        /// <summary>
        /// Maps to CJA24ClientStatus through GetClientStatus and SetClientStatus, not to any type
        /// of a similar name.
        /// </summary>
        public ProvidedTypeEnum ProvidedType { get; set; }

        /// <summary>
        /// Passed unchanged as the last CJA24Representation argument and restored from that
        /// object's OffensesCharged wrapper.
        /// </summary>
        public string OffensesCharged { get; set; }

        /// <summary>
        /// Round-trips with the voucher info's ProceedingDescription, not with a domain field of
        /// the same name.
        /// </summary>
        public string TranscriptUsedDescription { get; set; }

        /// <summary>
        /// Stored as a fraction and passed as is to CJA24ApportionmentAuthorization;
        /// ApportionmentPercentage shows a stored 0.25 as 25.
        /// </summary>
        public decimal Apportionment { get; set; }

        /// <summary>
        /// Not persisted; a view that scales Apportionment by 100. Setting 40 stores 0.4, and
        /// reading gives back 40, because decimal keeps 0.4 exact.
        /// </summary>
        [NotMapped]
        public decimal ApportionmentPercentage
        {
            get => this.Apportionment * 100;
            set => this.Apportionment = value / 100;
        }

        /// <summary>
        /// Recipient paired with Apportionment in CJA24ApportionmentAuthorization and restored from
        /// its ApportionmentRecipient.
        /// </summary>
        public string ApportionedWith { get; set; }

        /// <summary>
        /// First of eight flags passed by position into CJA24InfoAuthorization; the domain side
        /// calls the Defendant flags Defense.
        /// </summary>
        public bool ProsecutionOpeningStatements { get; set; }

        public bool DefendantOpeningStatements { get; set; }

        public bool ProsecutionArgument { get; set; }

        public bool DefendantArgument { get; set; }

        public bool ProsecutionRebuttalArguments { get; set; }

        public bool VoirDire { get; set; }

        public bool JuryInstructions { get; set; }

        /// <summary>
        /// Restored from the domain flag CommercialDuplicationWillImpedeDelivery.
        /// </summary>
        public bool CommercialDuplication { get; set; }

        /// <summary>
        /// Ordinary is stored here but becomes a null CJA24DeliveryKind in the domain model; each
        /// other listed member maps to the kind of the same name.
        /// </summary>
        public DeliveryTypeEnum DeliveryType { get; set; }

        /// <summary>
        /// With OriginalEnd and OriginalPrice, this feeds both the "Original" line item and
        /// GetOriginalPageRange. That helper returns the default PageRange when start is greater
        /// than end or either is negative, for example start 10 with end 4.
        /// </summary>
        public int OriginalStart { get; set; }

        public int OriginalEnd { get; set; }

        /// <summary>
        /// Cast to Money when the line item is built and cast back to decimal when restored from
        /// the line item's UnitPrice.
        /// </summary>
        public decimal OriginalPrice { get; set; }


        /// <summary>
        /// First-copy range, labelled "First copy" in the pricing scheme and counted by
        /// GetTotalNumberOfCopyPages.
        /// </summary>
        public int FirstStart { get; set; }

        public int FirstEnd { get; set; }

        public decimal FirstPrice { get; set; }

        /// <summary>
        /// Second-copy range; the pricing scheme labels this line "Additional copy" even though
        /// these columns are named Second.
        /// </summary>
        public int SecondStart { get; set; }

        public int SecondEnd { get; set; }

        public decimal SecondPrice { get; set; }

        /// <summary>
        /// Miscellaneous description of the charge. Not an official CJA form field.
        /// </summary>
        public string MiscDescription { get; set; }


        /// <summary>
        /// Miscellaneous charge or other expenses. Not mandatory. Form field 26g.
        /// </summary>
        public decimal MiscCharges { get; set; }


        /// <summary>
        /// Creates a <see cref="PageRange"/>, or the default value if the range is invalid.
        /// </summary>
        private static PageRange SafeCreatePageRange(int start, int end) =>
        start > end || start < 0 || end < 0 ? default : new PageRange(start, end);

        /// <summary>
        /// Gets the original <see cref="PageRange"/>, or the default value if invalid.
        /// </summary>
        public PageRange GetOriginalPageRange() => SafeCreatePageRange(OriginalStart, OriginalEnd);

        /// <summary>
        /// Gets the first copy <see cref="PageRange"/>, or the default value if invalid.
        /// </summary>
        public PageRange GetFirstCopyPageRange() => SafeCreatePageRange(FirstStart, FirstEnd);

        /// <summary>
        /// Gets the second copy <see cref="PageRange"/>, or the default value if invalid.
        /// </summary>
        public PageRange GetSecondCopyPageRange() => SafeCreatePageRange(SecondStart, SecondEnd);

        /// <summary>
        /// Gets the **total** number of first and second copy pages.
        /// </summary>
        public int GetTotalNumberOfCopyPages() => GetFirstCopyPageRange().Pages + GetSecondCopyPageRange().Pages;


        /// <summary>
        /// Gets the total number of pages in all copies.
        /// </summary>
        public int GetTotalNumberOfPages() => GetOriginalPageRange().Pages + GetTotalNumberOfCopyPages();

        /// <summary>
        /// Adds no setup of its own, so every property keeps its CLR default until it is assigned
        /// or SetDomainModel runs.
        /// </summary>
        public CJA24Invoice() : base() { }

        /// <summary>
        /// Wraps description and amount in one line item and passes a null description or a zero
        /// amount through unchanged, so GetPricingScheme always includes a miscellaneous line.
        /// </summary>
        public SingularLineItem GetMiscellaneousChargeLineItem() => new SingularLineItem(this.MiscDescription, (Money)this.MiscCharges);

        /// <summary>
        /// Ordinary has no CJA24DeliveryKind counterpart, so it returns null, the default of the
        /// nullable. For example, Day3 returns Day3 and Ordinary returns null. A stored number with
        /// no case throws NotImplementedException.
        /// </summary>
        private CJA24DeliveryKind? GetDeliveryKind()
        {
            switch (this.DeliveryType)
            {
                case DeliveryTypeEnum.Ordinary:
                    return default;
                case DeliveryTypeEnum.Day14:
                    return CJA24DeliveryKind.Day14;
                case DeliveryTypeEnum.Expedited:
                    return CJA24DeliveryKind.Expedited;
                case DeliveryTypeEnum.Day3:
                    return CJA24DeliveryKind.Day3;
                case DeliveryTypeEnum.Daily:
                    return CJA24DeliveryKind.Daily;
                case DeliveryTypeEnum.Hourly:
                    return CJA24DeliveryKind.Hourly;
                case DeliveryTypeEnum.Realtime:
                    return CJA24DeliveryKind.Realtime;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Inverse of GetDeliveryKind: a null kind is stored as Ordinary, so reading a DeliveryType
        /// and setting it back leaves the property unchanged.
        /// </summary>
        private void SetDeliveryKind(CJA24DeliveryKind? deliveryKind)
        {
            DeliveryTypeEnum deliveryType;
            if (deliveryKind == null)
            {
                deliveryType = DeliveryTypeEnum.Ordinary;
            }
            else
            {
                // The null case is already handled, so unwrapping here always yields a real kind.
                switch (deliveryKind.GetValueOrDefault())
                {
                    case CJA24DeliveryKind.Day14:
                        {
                            deliveryType = DeliveryTypeEnum.Day14;
                            break;
                        }
                    case CJA24DeliveryKind.Expedited:
                        {
                            deliveryType = DeliveryTypeEnum.Expedited;
                            break;
                        }
                    case CJA24DeliveryKind.Day3:
                        {
                            deliveryType = DeliveryTypeEnum.Day3;
                            break;
                        }
                    case CJA24DeliveryKind.Daily:
                        {
                            deliveryType = DeliveryTypeEnum.Daily;
                            break;
                        }
                    case CJA24DeliveryKind.Hourly:
                        {
                            deliveryType = DeliveryTypeEnum.Hourly;
                            break;
                        }
                    case CJA24DeliveryKind.Realtime:
                        {
                            deliveryType = DeliveryTypeEnum.Realtime;
                            break;
                        }
                    // An unmatched kind throws before DeliveryType is assigned, so a failed call
                    // leaves the stored value as it was.
                    default:
                        throw new NotImplementedException();
                }
            }
            
            // The single assignment comes after every branch has set the local.
            DeliveryType = deliveryType;
        }

        /// <summary>
        /// Builds the three page line items from the raw stored start and end numbers, without the
        /// checks SafeCreatePageRange applies. It then adds the miscellaneous line and an
        /// authorization that combines apportionment with delivery kind, and returns it as a
        /// CJA24PricingScheme.
        /// </summary>
        public override PricingScheme GetPricingScheme()
        {
            // Each price goes through an explicit decimal-to-Money cast; SetPagePrices reverses it
            // with a cast back to decimal.
            var originalRangedLineItem = new RangedLineItem("Original", this.OriginalStart, this.OriginalEnd, (Money)this.OriginalPrice);
            var firstCopyRangedLineItem = new RangedLineItem("First copy", this.FirstStart, this.FirstEnd, (Money)this.FirstPrice);
            var secondCopyRangedLineItem = new RangedLineItem("Additional copy", this.SecondStart, this.SecondEnd, (Money)this.SecondPrice);

            var miscellaneousCharge = this.GetMiscellaneousChargeLineItem();
            // Apportionment is passed as the stored fraction. GetDeliveryKind can throw here for
            // an unmapped DeliveryType, which aborts building the whole scheme.
            var pricingAuthorization = new CJA24PricingAuthorization(
                new CJA24ApportionmentAuthorization(this.Apportionment, this.ApportionedWith),
                this.GetDeliveryKind());

            return new CJA24PricingScheme(
                originalRangedLineItem,
                firstCopyRangedLineItem,
                secondCopyRangedLineItem,
                miscellaneousCharge,
                pricingAuthorization);
        }

        /// <summary>
        /// Models exactly one payment: PaidDate with TotalPaid converted by Money.FromDecimal, plus
        /// the Forgiven flag. The third argument is always a null DateTime.
        /// </summary>
        public override IPaymentScheme GetPaymentScheme() => new CJA24PaymentScheme(
            new BasicPayment(this.PaidDate, Money.FromDecimal(this.TotalPaid)),
            this.Forgiven,
            default(DateTime?));

        /// <summary>
        /// These casts succeed because this sealed class's own overrides build exactly these two
        /// types.
        /// </summary>
        public PricingPayment<CJA24PricingScheme, CJA24PaymentScheme> GetPricingPayment() =>
        new PricingPayment<CJA24PricingScheme, CJA24PaymentScheme>(
            (CJA24PricingScheme)this.GetPricingScheme(),
            (CJA24PaymentScheme)this.GetPaymentScheme());

        /// <summary>
        /// Returns the typed pair through the interface that the base override expects.
        /// </summary>
        public override IPricingPayment GetIPricingPayment() => this.GetPricingPayment();

        /// <summary>
        /// Forwards to the inherited plaintiff/defendant header setter; this class adds no fields
        /// of its own for it.
        /// </summary>
        public void SetCaseHeader(PlaintiffDefendantCaseHeader caseHeader) => this.SetPlaintiffDefendantCaseHeader(caseHeader);

        private CJA24DocketReference GetDocketReference()
        {
            // Positional order is magistrate, then district from the inherited CaseNo, then
            // appeals from the inherited AppealCaseNo, then other, matching the reads in
            // SetDocketReference.
            return new CJA24DocketReference(this.MagistrateCaseNo, this.CaseNo, this.AppealCaseNo, this.OtherCaseNo);
        }

        private void SetDocketReference(CJA24DocketReference docketReference)
        {
            if (docketReference is null)
            {
                throw new ArgumentNullException(nameof(docketReference));
            }

            // Each part is a wrapper whose Value is copied out. CaseNo and AppealCaseNo are
            // inherited, so this overwrites base-invoice state as well as this class's columns.
            this.MagistrateCaseNo = docketReference.Magistrate.Value;
            this.CaseNo = docketReference.District.Value;
            this.AppealCaseNo = docketReference.Appeals.Value;
            this.OtherCaseNo = docketReference.Other.Value;
        }

        /// <summary>
        /// Stored LegalOrg, Panel, ProSe and Retained become LegalOrganization, PanelAttorney,
        /// ProSe and RetainedAttorney. Any other stored number throws.
        /// </summary>
        private CJA24ClientStatus GetClientStatus()
        {
            switch (this.ProvidedType)
            {
                case ProvidedTypeEnum.LegalOrg:
                    return CJA24ClientStatus.LegalOrganization;
                case ProvidedTypeEnum.Panel:
                    return CJA24ClientStatus.PanelAttorney;
                case ProvidedTypeEnum.ProSe:
                    return CJA24ClientStatus.ProSe;
                case ProvidedTypeEnum.Retained:
                    return CJA24ClientStatus.RetainedAttorney;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Computes the new value first and assigns it only after the switch, so an unmapped status
        /// throws without changing ProvidedType.
        /// </summary>
        private void SetClientStatus(CJA24ClientStatus status)
        {
            ProvidedTypeEnum providedType;
            switch (status)
            {
                case CJA24ClientStatus.LegalOrganization:
                    {
                        providedType = ProvidedTypeEnum.LegalOrg;
                        break;
                    }
                case CJA24ClientStatus.PanelAttorney:
                    {
                        providedType = ProvidedTypeEnum.Panel;
                        break;
                    }
                case CJA24ClientStatus.ProSe:
                    {
                        providedType = ProvidedTypeEnum.ProSe;
                        break;
                    }
                case CJA24ClientStatus.RetainedAttorney:
                    {
                        providedType = ProvidedTypeEnum.Retained;
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }

            this.ProvidedType = providedType;
        }

        /// <summary>
        /// Combines the inherited domain client with the translated status; it throws if
        /// ProvidedType has no mapping.
        /// </summary>
        private CJA24ClientInfo GetClientInfo() => new CJA24ClientInfo(this.GetDomainInvoiceClient(), this.GetClientStatus());

        /// <summary>
        /// The client is applied before the status. If the status then throws, the client change
        /// has already been written.
        /// </summary>
        private void SetClientInfo(CJA24ClientInfo clientInfo)
        {
            if (clientInfo is null)
            {
                throw new ArgumentNullException(nameof(clientInfo));
            }

            this.SetInvoiceClient(clientInfo.Client);
            this.SetClientStatus(clientInfo.ClientStatus.Value);
        }

        /// <summary>
        /// Five-way translation; for example, PettyOffense becomes
        /// CJA24PaymentCategory.PettyOffense.
        /// </summary>
        private CJA24PaymentCategory GetPaymentCategory()
        {
            switch (this.PaymentCategory)
            {
                case PaymentCategoryEnum.Appeal:
                    return CJA24PaymentCategory.Appeal;
                case PaymentCategoryEnum.Felony:
                    return CJA24PaymentCategory.Felony;
                case PaymentCategoryEnum.Misdemeanor:
                    return CJA24PaymentCategory.Misdemeanor;
                case PaymentCategoryEnum.Other:
                    return CJA24PaymentCategory.Other;
                case PaymentCategoryEnum.PettyOffense:
                    return CJA24PaymentCategory.PettyOffense;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Mirror of GetPaymentCategory, with the assignment kept after the switch so an unknown
        /// category leaves the column untouched.
        /// </summary>
        private void SetPaymentCategory(CJA24PaymentCategory paymentCategory)
        {
            PaymentCategoryEnum paymentCategoryEnum;
            switch (paymentCategory)
            {
                case CJA24PaymentCategory.Appeal:
                    {
                        paymentCategoryEnum = PaymentCategoryEnum.Appeal;
                        break;
                    }
                case CJA24PaymentCategory.Felony:
                    {
                        paymentCategoryEnum = PaymentCategoryEnum.Felony;
                        break;
                    }
                case CJA24PaymentCategory.Misdemeanor:
                    {
                        paymentCategoryEnum = PaymentCategoryEnum.Misdemeanor;
                        break;
                    }
                case CJA24PaymentCategory.Other:
                    {
                        paymentCategoryEnum = PaymentCategoryEnum.Other;
                        break;
                    }
                case CJA24PaymentCategory.PettyOffense:
                    {
                        paymentCategoryEnum = PaymentCategoryEnum.PettyOffense;
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }

            this.PaymentCategory = paymentCategoryEnum;
        }

        /// <summary>
        /// The case title comes from inherited plaintiff/defendant fields, not from a column
        /// declared in this class.
        /// </summary>
        private CJA24CaseInfo GetCaseInfo() => new CJA24CaseInfo(this.GetPlaintiffDefendantCaseTitle(), this.PersonRepresented);

        private void SetCaseInfo(CJA24CaseInfo caseInfo)
        {
            if (caseInfo is null)
            {
                throw new ArgumentNullException(nameof(caseInfo));
            }

            // Writes the title back to the inherited fields first, then unwraps PersonRepresented.
            this.SetPlaintiffDefendantCaseTitle(caseInfo.CaseTitle);
            this.PersonRepresented = caseInfo.PersonRepresented.Value;
        }

        /// <summary>
        /// Translates the five representee kinds by matching names, for example JuvenileDefendant
        /// to JuvenileDefendant.
        /// </summary>
        private CJA24TypePersonRepresented GetTypePersonRepresented()
        {
            switch (this.RepresenteeType)
            {
                case RepresenteeTypeEnum.AdultDefendant:
                    return CJA24TypePersonRepresented.AdultDefendant;
                case RepresenteeTypeEnum.Appellant:
                    return CJA24TypePersonRepresented.Appellant;
                case RepresenteeTypeEnum.Appellee:
                    return CJA24TypePersonRepresented.Appellee;
                case RepresenteeTypeEnum.JuvenileDefendant:
                    return CJA24TypePersonRepresented.JuvenileDefendant;
                case RepresenteeTypeEnum.Other:
                    return CJA24TypePersonRepresented.Other;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Inverse of GetTypePersonRepresented; it throws before assigning when a kind has no case.
        /// </summary>
        private void SetTypePersonRepresented(CJA24TypePersonRepresented typePersonRepresented)
        {
            RepresenteeTypeEnum representeeType;
            switch (typePersonRepresented)
            {
                case CJA24TypePersonRepresented.AdultDefendant:
                    {
                        representeeType = RepresenteeTypeEnum.AdultDefendant;
                        break;
                    }
                case CJA24TypePersonRepresented.Appellant:
                    {
                        representeeType = RepresenteeTypeEnum.Appellant;
                        break;
                    }
                case CJA24TypePersonRepresented.Appellee:
                    {
                        representeeType = RepresenteeTypeEnum.Appellee;
                        break;
                    }
                case CJA24TypePersonRepresented.JuvenileDefendant:
                    {
                        representeeType = RepresenteeTypeEnum.JuvenileDefendant;
                        break;
                    }
                case CJA24TypePersonRepresented.Other:
                    {
                        representeeType = RepresenteeTypeEnum.Other;
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }

            this.RepresenteeType = representeeType;
        }

        /// <summary>
        /// Twenty-six codes, each mapped to the member of the same name. A code added to either
        /// enum needs a case here and in SetRepresentationType, or that value throws.
        /// </summary>
        private CJA24RepresentationType GetRepresentationType()
        {
            switch (this.RepresentationType)
            {
                case RepresentationTypeEnum.AF:
                    return CJA24RepresentationType.AF;
                case RepresentationTypeEnum.AP:
                    return CJA24RepresentationType.AP;
                case RepresentationTypeEnum.BP:
                    return CJA24RepresentationType.BP;
                case RepresentationTypeEnum.CA:
                    return CJA24RepresentationType.CA;
                case RepresentationTypeEnum.CC:
                    return CJA24RepresentationType.CC;
                case RepresentationTypeEnum.CF:
                    return CJA24RepresentationType.CF;
                case RepresentationTypeEnum.CH:
                    return CJA24RepresentationType.CH;
                case RepresentationTypeEnum.EW:
                    return CJA24RepresentationType.EW;
                case RepresentationTypeEnum.EX:
                    return CJA24RepresentationType.EX;
                case RepresentationTypeEnum.HA:
                    return CJA24RepresentationType.HA;
                case RepresentationTypeEnum.HC:
                    return CJA24RepresentationType.HC;
                case RepresentationTypeEnum.JU:
                    return CJA24RepresentationType.JU;
                case RepresentationTypeEnum.MA:
                    return CJA24RepresentationType.MA;
                case RepresentationTypeEnum.MC:
                    return CJA24RepresentationType.MC;
                case RepresentationTypeEnum.ML:
                    return CJA24RepresentationType.ML;
                case RepresentationTypeEnum.NT:
                    return CJA24RepresentationType.NT;
                case RepresentationTypeEnum.OT:
                    return CJA24RepresentationType.OT;
                case RepresentationTypeEnum.PA:
                    return CJA24RepresentationType.PA;
                case RepresentationTypeEnum.PL:
                    return CJA24RepresentationType.PL;
                case RepresentationTypeEnum.PR:
                    return CJA24RepresentationType.PR;
                case RepresentationTypeEnum.PT:
                    return CJA24RepresentationType.PT;
                case RepresentationTypeEnum.SC:
                    return CJA24RepresentationType.SC;
                case RepresentationTypeEnum.SR:
                    return CJA24RepresentationType.SR;
                case RepresentationTypeEnum.TD:
                    return CJA24RepresentationType.TD;
                case RepresentationTypeEnum.WI:
                    return CJA24RepresentationType.WI;
                case RepresentationTypeEnum.WW:
                    return CJA24RepresentationType.WW;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Mirror of GetRepresentationType; because the assignment comes after the switch, an
        /// unknown code leaves RepresentationType unchanged.
        /// </summary>
        private void SetRepresentationType(CJA24RepresentationType representationType)
        {
            RepresentationTypeEnum representationTypeEnum;
            switch (representationType)
            {
                case CJA24RepresentationType.AF:
                    {
                        representationTypeEnum = RepresentationTypeEnum.AF;
                        break;
                    }
                case CJA24RepresentationType.AP:
                    {
                        representationTypeEnum = RepresentationTypeEnum.AP;
                        break;
                    }
                case CJA24RepresentationType.BP:
                    {
                        representationTypeEnum = RepresentationTypeEnum.BP;
                        break;
                    }
                case CJA24RepresentationType.CA:
                    {
                        representationTypeEnum = RepresentationTypeEnum.CA;
                        break;
                    }
                case CJA24RepresentationType.CC:
                    {
                        representationTypeEnum = RepresentationTypeEnum.CC;
                        break;
                    }
                case CJA24RepresentationType.CF:
                    {
                        representationTypeEnum = RepresentationTypeEnum.CF;
                        break;
                    }
                case CJA24RepresentationType.CH:
                    {
                        representationTypeEnum = RepresentationTypeEnum.CH;
                        break;
                    }
                case CJA24RepresentationType.EW:
                    {
                        representationTypeEnum = RepresentationTypeEnum.EW;
                        break;
                    }
                case CJA24RepresentationType.EX:
                    {
                        representationTypeEnum = RepresentationTypeEnum.EX;
                        break;
                    }
                case CJA24RepresentationType.HA:
                    {
                        representationTypeEnum = RepresentationTypeEnum.HA;
                        break;
                    }
                case CJA24RepresentationType.HC:
                    {
                        representationTypeEnum = RepresentationTypeEnum.HC;
                        break;
                    }
                case CJA24RepresentationType.JU:
                    {
                        representationTypeEnum = RepresentationTypeEnum.JU;
                        break;
                    }
                case CJA24RepresentationType.MA:
                    {
                        representationTypeEnum = RepresentationTypeEnum.MA;
                        break;
                    }
                case CJA24RepresentationType.MC:
                    {
                        representationTypeEnum = RepresentationTypeEnum.MC;
                        break;
                    }
                case CJA24RepresentationType.ML:
                    {
                        representationTypeEnum = RepresentationTypeEnum.ML;
                        break;
                    }
                case CJA24RepresentationType.NT:
                    {
                        representationTypeEnum = RepresentationTypeEnum.NT;
                        break;
                    }
                case CJA24RepresentationType.OT:
                    {
                        representationTypeEnum = RepresentationTypeEnum.OT;
                        break;
                    }
                case CJA24RepresentationType.PA:
                    {
                        representationTypeEnum = RepresentationTypeEnum.PA;
                        break;
                    }
                case CJA24RepresentationType.PL:
                    {
                        representationTypeEnum = RepresentationTypeEnum.PL;
                        break;
                    }
                case CJA24RepresentationType.PR:
                    {
                        representationTypeEnum = RepresentationTypeEnum.PR;
                        break;
                    }
                case CJA24RepresentationType.PT:
                    {
                        representationTypeEnum = RepresentationTypeEnum.PT;
                        break;
                    }
                case CJA24RepresentationType.SC:
                    {
                        representationTypeEnum = RepresentationTypeEnum.SC;
                        break;
                    }
                case CJA24RepresentationType.SR:
                    {
                        representationTypeEnum = RepresentationTypeEnum.SR;
                        break;
                    }
                case CJA24RepresentationType.TD:
                    {
                        representationTypeEnum = RepresentationTypeEnum.TD;
                        break;
                    }
                case CJA24RepresentationType.WI:
                    {
                        representationTypeEnum = RepresentationTypeEnum.WI;
                        break;
                    }
                case CJA24RepresentationType.WW:
                    {
                        representationTypeEnum = RepresentationTypeEnum.WW;
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }

            this.RepresentationType = representationTypeEnum;
        }

        /// <summary>
        /// Runs three enum translations, and any of them can throw NotImplementedException, so a
        /// bad stored value only shows up when the voucher is read.
        /// </summary>
        private CJA24Representation GetRepresentation() =>
            new CJA24Representation(
                this.GetCaseInfo(),
                this.GetPaymentCategory(),
                this.GetTypePersonRepresented(),
                this.GetRepresentationType(),
                this.OffensesCharged);

        /// <summary>
        /// Applies case info, then the three enums, then the offenses text. Nothing is rolled back,
        /// so a throw partway leaves the earlier fields already updated.
        /// </summary>
        private void SetRepresentation(CJA24Representation representation)
        {
            if (representation is null)
            {
                throw new ArgumentNullException(nameof(representation));
            }

            this.SetCaseInfo(representation.CaseInfo);
            this.SetPaymentCategory(representation.PaymentCategory.Value);
            this.SetTypePersonRepresented(representation.TypePersonRepresented.Value);
            this.SetRepresentationType(representation.RepresentationType.Value);
            this.OffensesCharged = representation.OffensesCharged.Value;
        }

        /// <summary>
        /// The eight booleans are positional, so reordering them would silently swap flags;
        /// SetInfoAuthorization shows the pairing by name.
        /// </summary>
        private CJA24InfoAuthorization GetInfoAuthorization() => new CJA24InfoAuthorization(
                this.ProsecutionOpeningStatements,
                this.DefendantOpeningStatements,
                this.ProsecutionArgument,
                this.DefendantArgument,
                this.ProsecutionRebuttalArguments,
                this.VoirDire,
                this.JuryInstructions,
                this.CommercialDuplication);

        private void SetInfoAuthorization(CJA24InfoAuthorization infoAuthorization)
        {
            if (infoAuthorization is null)
            {
                throw new ArgumentNullException(nameof(infoAuthorization));
            }

            // Each flag is unwrapped from its domain wrapper; the Defense properties feed the
            // Defendant columns.
            this.ProsecutionOpeningStatements = infoAuthorization.ProsecutionOpeningStatement.Value;
            this.DefendantOpeningStatements = infoAuthorization.DefenseOpeningStatement.Value;
            this.ProsecutionArgument = infoAuthorization.ProsecutionArgument.Value;
            this.DefendantArgument = infoAuthorization.DefenseArgument.Value;
            this.ProsecutionRebuttalArguments = infoAuthorization.ProsecutionRebuttal.Value;
            this.VoirDire = infoAuthorization.VoirDire.Value;
            this.JuryInstructions = infoAuthorization.JuryInstructions.Value;
            this.CommercialDuplication = infoAuthorization.CommercialDuplicationWillImpedeDelivery.Value;
        }

        /// <summary>
        /// Gathers everything except pricing and payment: the district, the client, case kind and
        /// appeal info from the base class, docket numbers, representation, authorization flags and
        /// two descriptions.
        /// </summary>
        private CJA24Info GetInfo() => new CJA24Info
        (
            this.DistrictCode,
            this.GetClientInfo(),
            this.GetCaseKind(),
            this.GetAppealInfo(),
            this.GetDocketReference(),
            this.GetRepresentation(),
            this.GetInfoAuthorization(),
            this.TranscriptUsedDescription,
            this.TranscriptDescription
        );

        /// <summary>
        /// Applies the sections in the same order GetInfo builds them. Nothing is rolled back, so
        /// an exception in a later section leaves the earlier ones already written to this row.
        /// </summary>
        private void SetInfo(CJA24Info info)
        {
            if (info is null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            this.DistrictCode = info.DutyDistrictCode.Value;
            this.SetClientInfo(info.ClientInfo);
            this.SetCaseKind(info.CaseKind.Value);
            this.SetAppealInfo(info.AppealInfo);
            this.SetDocketReference(info.DocketReference);
            this.SetRepresentation(info.Representation);
            this.SetInfoAuthorization(info.Authorization);
            // ProceedingDescription goes into TranscriptUsedDescription, and TranscriptDescription
            // is an inherited column.
            this.TranscriptUsedDescription = info.ProceedingDescription.Value;
            this.TranscriptDescription = info.TranscriptDescription.Value;
        }

        /// <summary>
        /// Each category holds an apportioned wrapper around a ranged item. Only the inner item's
        /// start, stop and unit price are copied; Apportionment is restored from the pricing
        /// authorization instead.
        /// </summary>
        private void SetPagePrices(PagePriceCategory<ApportionedLineItem<RangedLineItem>> pagePrices)
        {
            if (pagePrices is null)
            {
                throw new ArgumentNullException(nameof(pagePrices));
            }
            
            // PageStop feeds the End column; GetPricingScheme passes that column back as the range
            // end.
            var original = pagePrices.OriginalPagePrice.LineItem;
            this.OriginalStart = original.PageStart.Value;
            this.OriginalEnd = original.PageStop.Value;
            this.OriginalPrice = (decimal)original.UnitPrice.Value;

            var firstCopy = pagePrices.FirstCopyPagePrice.LineItem;
            this.FirstStart = firstCopy.PageStart.Value;
            this.FirstEnd = firstCopy.PageStop.Value;
            this.FirstPrice = (decimal)firstCopy.UnitPrice.Value;

            var secondCopy = pagePrices.SecondCopyPagePrice.LineItem;
            this.SecondStart = secondCopy.PageStart.Value;
            this.SecondEnd = secondCopy.PageStop.Value;
            this.SecondPrice = (decimal)secondCopy.UnitPrice.Value;
        }

        /// <summary>
        /// The authorization holds the fraction, so a domain value of 0.5 reads back as
        /// ApportionmentPercentage 50.
        /// </summary>
        private void SetPricingAuthorization(CJA24PricingAuthorization pricingAuthorization)
        {
            if (pricingAuthorization is null)
            {
                throw new ArgumentNullException(nameof(pricingAuthorization));
            }

            this.Apportionment = pricingAuthorization.ApportionmentAuthorization.Apportionment.Value;
            this.ApportionedWith = pricingAuthorization.ApportionmentAuthorization.ApportionmentRecipient.Value;
            // SetDeliveryKind stores a null kind as Ordinary.
            this.SetDeliveryKind(pricingAuthorization.DeliveryKind.Value);
        }

        /// <summary>
        /// Writes pages first, then the authorization, then the miscellaneous line, which mirrors
        /// the single item GetMiscellaneousChargeLineItem builds.
        /// </summary>
        private void SetPricingScheme(CJA24PricingScheme pricingScheme)
        {
            if (pricingScheme is null)
            {
                throw new ArgumentNullException(nameof(pricingScheme));
            }

            this.SetPagePrices(pricingScheme.PagePrices);

            this.SetPricingAuthorization(pricingScheme.PricingAuthorization);

            this.MiscCharges = (decimal)pricingScheme.MiscellaneousCharge.UnitPrice.Value;

            this.MiscDescription = pricingScheme.MiscellaneousCharge.Description.Value;
        }

        /// <summary>
        /// Restores only one payment date and amount plus the forgiven flag. The third value, which
        /// GetPaymentScheme always passes as null, has no column here.
        /// </summary>
        private void SetPaymentScheme(CJA24PaymentScheme paymentScheme)
        {
            if (paymentScheme is null)
            {
                throw new ArgumentNullException(nameof(paymentScheme));
            }

            this.PaidDate = paymentScheme.Payment.Date.Value;
            this.TotalPaid = (decimal)paymentScheme.Payment.Amount.Value;
            this.Forgiven = paymentScheme.Forgiven.Value;
        }

        /// <summary>
        /// Pricing is written before payment, so if pricing throws, the payment columns stay as
        /// they were.
        /// </summary>
        private void SetPricingPayment(PricingPayment<CJA24PricingScheme, CJA24PaymentScheme> pricingPayment)
        {
            if (pricingPayment is null)
            {
                throw new ArgumentNullException(nameof(pricingPayment));
            }
            
            SetPricingScheme(pricingPayment.PricingScheme);
            SetPaymentScheme(pricingPayment.PaymentScheme);
        }

        /// <summary>
        /// Builds every part fresh from the current property values, so any enum translation error
        /// surfaces from this call.
        /// </summary>
        public CJA24Voucher GetDomainModel() => new CJA24Voucher(
            this.Id,
            GetHeader(),
            GetInfo(),
            GetPricingPayment());

        /// <summary>
        /// Writes header, then info, then pricing/payment. The voucher's Id is not copied, so the
        /// row keeps its own identity.
        /// </summary>
        public void SetDomainModel(CJA24Voucher voucher)
        {
            if (voucher is null)
            {
                throw new ArgumentNullException(nameof(voucher));
            }

            SetHeader(voucher.Header);
            SetInfo(voucher.Info);
            SetPricingPayment(voucher.PricingPayment);
        }

        /// <summary>
        /// Base-class hook that returns the same voucher as GetDomainModel through the IInvoice
        /// interface.
        /// </summary>
        public override IInvoice AsDomainInvoice() => this.GetDomainModel();
    }
}
