using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Data.Tables.Invoice
{
    public sealed class AO44Invoice : PagePriceInvoice, IHasInRe, IHasDistrictCode
    {
        [Column(nameof(InRe))]
        public bool InRe { get; set; }

        [Column(nameof(InReText))]
        public string InReText { get; set; }

        [Column(nameof(DistrictCode))]
        public string DistrictCode { get; set; }


        /// <summary>
        /// Obsolete with error set to true makes any source that reads or writes this property fail
        /// to compile, so none of the mappings below touch it.
        /// </summary>
        [Obsolete (message: "TODO: Scheduled for removal.", error: true)]
        public GovernmentPrivateEnum GovernmentPrivate { get; set; }

        /// <summary>
        /// Each check number is paired with a date and an amount to form one CheckPayment:
        /// PaidByCheckNo with PaidDate and TotalPaid, DepositCheckNo with DepositDate and Deposit,
        /// RefundCheckNo with RefundDate and Refund.
        /// </summary>
        public string DepositCheckNo { get; set; }
        public string RefundCheckNo { get; set; }
        public string PaidByCheckNo { get; set; }

        /// <summary>
        /// Nullable so a deposit or refund with no date is passed to CheckPayment as null rather
        /// than as a default date.
        /// </summary>
        public DateTime? DepositDate { get; set; }
        public DateTime? RefundDate { get; set; }

        /// <summary>
        /// Passed unchanged as the scheme's sales tax rate, while AdditionalTax is cast to Money;
        /// SetPricingScheme reads them back through SalesTaxRate.Value and AdditionalTax.Value.
        /// </summary>
        public decimal TaxRate { get; set; }
        public decimal AdditionalTax { get; set; }

        public decimal Deposit { get; set; }
        public decimal Refund { get; set; }

        public AO44Invoice()
        {
        }

        public override PricingScheme GetPricingScheme()
        {
            // Seven page price blocks, ordered from the 30-Day turnaround down to Realtime, each
            // taken from its group and given a display label, followed by the miscellaneous
            // charge, late discount, additional tax and tax rate.
            return new AO44PricingScheme(
                new StandardPagePriceGroup(
                    PagePriceGroup.Ordinary.GetPagePriceBlock("30-Day"),
                    PagePriceGroup.Day14.GetPagePriceBlock("14-Day"),
                    PagePriceGroup.Expedited.GetPagePriceBlock("7-Day"),
                    PagePriceGroup.Day3.GetPagePriceBlock("3-Day"),
                    PagePriceGroup.Daily.GetPagePriceBlock("Next-Day"),
                    PagePriceGroup.Hourly.GetPagePriceBlock("2-Hour"),
                    PagePriceGroup.Realtime.GetPagePriceBlock("Realtime")
                ),
                PagePriceGroup.GetMiscellaneousChargeLineItem(),
                (Money) LateDiscount,
                (Money) AdditionalTax,
                TaxRate
            );
        }

        /// <summary>
        /// Reverse of GetPricingScheme, called only from SetPricingPayment; the late discount is
        /// read from the unit price of the LateDeliveryDiscount line.
        /// </summary>
        private void SetPricingScheme(AO44PricingScheme pricingScheme)
        {
            if (pricingScheme == null)
            {
                throw new ArgumentNullException(nameof(pricingScheme));
            }

            PagePriceGroup.SetPagePrices(pricingScheme.PagePrices);
            PagePriceGroup.SetMiscellaneousChargeLineItem(pricingScheme.MiscellaneousCharge);

            // Tax
            LateDiscount = (decimal) pricingScheme.LateDeliveryDiscount.UnitPrice.Value;
            TaxRate = pricingScheme.SalesTaxRate.Value;
            AdditionalTax = (decimal) pricingScheme.AdditionalTax.Value;
        }

        public override IPaymentScheme GetPaymentScheme()
        {
            // Builds the paid, deposit and refund check payments from their paired fields;
            // Forgiven is passed through and the last argument is always null.
            return new AO44PaymentScheme(
                new CheckPayment(PaidByCheckNo, PaidDate, Money.FromDecimal(TotalPaid)),
                new CheckPayment(DepositCheckNo, DepositDate, Money.FromDecimal(Deposit)),
                new CheckPayment(RefundCheckNo, RefundDate, Money.FromDecimal(Refund)),
                Forgiven, null
            );
        }

        private void SetPaymentScheme(AO44PaymentScheme paymentScheme)
        {
            if (paymentScheme == null)
            {
                throw new ArgumentNullException(nameof(paymentScheme));
            }

            // Each assignment unwraps a value object with .Value, mirroring the field pairs used
            // in GetPaymentScheme.
            PaidByCheckNo = paymentScheme.Payment.CheckNumber.Value;
            PaidDate = paymentScheme.Payment.Date.Value;
            TotalPaid = (decimal) paymentScheme.Payment.Amount.Value;

            DepositCheckNo = paymentScheme.Deposit.CheckNumber.Value;
            DepositDate = paymentScheme.Deposit.Date.Value;
            Deposit = (decimal) paymentScheme.Deposit.Amount.Value;

            RefundCheckNo = paymentScheme.Refund.CheckNumber.Value;
            RefundDate = paymentScheme.Refund.Date.Value;
            Refund = (decimal) paymentScheme.Refund.Amount.Value;

            Forgiven = paymentScheme.Forgiven.Value;
        }

        public PricingPayment<AO44PricingScheme, AO44PaymentScheme> GetPricingPayment()
        {
            // The casts always succeed, because the class is sealed and its overrides construct
            // AO44PricingScheme and AO44PaymentScheme directly.
            return new PricingPayment<AO44PricingScheme, AO44PaymentScheme>(
                (AO44PricingScheme) GetPricingScheme(),
                (AO44PaymentScheme) GetPaymentScheme()
            );
        }

        /// <summary>
        /// Exposes the typed pair through the base interface without converting it.
        /// </summary>
        public override IPricingPayment GetIPricingPayment()
        {
            return GetPricingPayment();
        }

        private void SetPricingPayment(PricingPayment<AO44PricingScheme, AO44PaymentScheme> pricingPayment)
        {
            if (pricingPayment == null)
            {
                throw new ArgumentNullException(nameof(pricingPayment));
            }

            // Pricing is copied before payment; the two setters touch disjoint fields, so the
            // order only decides which null argument throws first.
            SetPricingScheme(pricingPayment.PricingScheme);
            SetPaymentScheme(pricingPayment.PaymentScheme);
        }

        private InReCaseTitle GetInReCaseTitle()
        {
            return new InReCaseTitle(InReText);
        }

        /// <summary>
        /// InRe decides which title form is returned, for example InRe true with InReText set gives
        /// an InReCaseTitle built from that text alone.
        /// </summary>
        public override CaseTitle GetCaseTitle()
        {
            if (!InRe)
            {
                return GetPlaintiffDefendantCaseTitle();
            }

            return GetInReCaseTitle();
        }

        /// <summary>
        /// Always returns an InReCaseHeader; when InRe is false, that header carries the
        /// plaintiff/defendant title instead.
        /// </summary>
        public override ICaseHeader GetCaseHeader()
        {
            return GetInReCaseHeader();
        }

        private InReCaseHeader GetInReCaseHeader()
        {
            if (InRe)
            {
                return new InReCaseHeader(
                    CaseNo,
                    GetInReCaseTitle()
                );
            }
            else
            {
                return new InReCaseHeader(
                    CaseNo,
                    GetPlaintiffDefendantCaseTitle()
                );
            }
        }

        /// <summary>
        /// Stores both the plaintiff/defendant title and the in re text whatever the flag holds, so
        /// both survive a round trip and InRe alone selects which one is read back.
        /// </summary>
        public void SetInReCaseHeader(InReCaseHeader caseHeader)
        {
            if (caseHeader == null)
            {
                throw new ArgumentNullException(nameof(caseHeader));
            }

            CaseNo = caseHeader.CaseNumber.Value;

            SetPlaintiffDefendantCaseTitle(caseHeader.PlaintiffDefendantCaseTitle);
            InRe = caseHeader.IsInRe.Value;
            InReText = caseHeader.InReCaseTitle.InReDescription.Value;
        }

        /// <summary>
        /// Maps the stored ApplicableType onto the domain condition kind; any value outside the
        /// four listed cases throws NotImplementedException.
        /// </summary>
        private AO44ProvidedUnderConditionKind GetProvidedUnderConditionKind()
        {
            switch (ApplicableType)
            {
                case ApplicableTypeEnum.None:
                    return AO44ProvidedUnderConditionKind.None;
                case ApplicableTypeEnum.Appeal:
                    return AO44ProvidedUnderConditionKind.Appeal;
                case ApplicableTypeEnum.Arraignment:
                    return AO44ProvidedUnderConditionKind.NoChargeArraignmentPleaSentence;
                case ApplicableTypeEnum.Judicial:
                    return AO44ProvidedUnderConditionKind.NoChargeJudicialOfficer;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Exact inverse of GetProvidedUnderConditionKind, so a round trip keeps the same
        /// ApplicableType.
        /// </summary>
        private void SetProvidedUnderConditionKind(AO44ProvidedUnderConditionKind kind)
        {
            switch (kind)
            {
                case AO44ProvidedUnderConditionKind.None:
                    ApplicableType = ApplicableTypeEnum.None;
                    break;
                case AO44ProvidedUnderConditionKind.Appeal:
                    ApplicableType = ApplicableTypeEnum.Appeal;
                    break;
                case AO44ProvidedUnderConditionKind.NoChargeArraignmentPleaSentence:
                    ApplicableType = ApplicableTypeEnum.Arraignment;
                    break;
                case AO44ProvidedUnderConditionKind.NoChargeJudicialOfficer:
                    ApplicableType = ApplicableTypeEnum.Judicial;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The appeal due date and case number are always included, even when the condition kind is
        /// not Appeal.
        /// </summary>
        private AO44ProvidedUnderCondition GetProvidedUnderCondition()
        {
            return new AO44ProvidedUnderCondition(
                GetProvidedUnderConditionKind(),
                AppealDueDate,
                AppealCaseNo
            );
        }

        private void SetProvidedUnderCondition(AO44ProvidedUnderCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }

            SetProvidedUnderConditionKind(condition.Condition.Value);
            AppealDueDate = condition.AppealInfo.DueDate.Value;
            AppealCaseNo = condition.AppealInfo.CaseNumber.Value;
        }

        /// <summary>
        /// AttorneyDefenderEnum.None becomes null, so the domain side reports having no office
        /// rather than a None member.
        /// </summary>
        private ProvidedToOfficeKind? GetProvidedToOfficeKind()
        {
            switch (AttorneyDefender)
            {
                case AttorneyDefenderEnum.None:
                    return null;
                case AttorneyDefenderEnum.Attorney:
                    return ProvidedToOfficeKind.Attorney;
                case AttorneyDefenderEnum.Defender:
                    return ProvidedToOfficeKind.Defender;
                default:
                    throw new NotImplementedException();
            }
        }
        
        private void SetProvidedToOfficeKind(ProvidedToOfficeKind? kind)
        {
            // Immediately invoked lambda: a null kind maps back to None, and any other value
            // outside Attorney and Defender throws NotImplementedException.
            AttorneyDefender = ((Func<AttorneyDefenderEnum>) (() =>
            {
                if (!kind.HasValue) 
                    return AttorneyDefenderEnum.None;
                
                switch (kind.GetValueOrDefault())
                {
                    case ProvidedToOfficeKind.Attorney:
                        return AttorneyDefenderEnum.Attorney;
                    case ProvidedToOfficeKind.Defender:
                        return AttorneyDefenderEnum.Defender;
                    default:
                        throw new NotImplementedException();
                }
            }))();
        }

        /// <summary>
        /// Combines this record's district code and transcript fields with client and case kind
        /// data from the base class into one info object.
        /// </summary>
        private AO44Info GetInfo()
        {
            return new AO44Info(
                DistrictCode,
                GetDomainInvoiceClient(),

                GetInReCaseHeader(),
                GetCaseKind(),

                GetProvidedUnderCondition(),

                GetProvidedToOfficeKind(),
                DCNClassification,

                TranscriptDescription
            );
        }

        private void SetInfo(AO44Info info)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // The order of the setters below follows GetInfo; each unwraps a value object and
            // writes fields that no other setter here writes.
            DistrictCode = info.DutyDistrictCode.Value;

            SetInvoiceClient(info.Client);

            SetInReCaseHeader(info.CaseHeader);
            SetCaseKind(info.CaseKind.Value);

            SetProvidedUnderCondition(info.ProvidedUnderCondition);

            // The unwrapped value may be null, which SetProvidedToOfficeKind turns into
            // AttorneyDefenderEnum.None.
            SetProvidedToOfficeKind(info.ProvidedToOfficeKind.Value);
            DCNClassification = info.AccountingClassification.Value;

            TranscriptDescription = info.Description.Value;
        }

        /// <summary>
        /// Id is passed through as stored, while header, info and pricing/payment are rebuilt from
        /// current property values on each call.
        /// </summary>
        public Domain.Models.Invoice.AO44Invoice ToDomainModel()
        {
            return new Domain.Models.Invoice.AO44Invoice(
                Id,
                GetHeader(),
                GetInfo(),
                GetPricingPayment()
            );
        }

        public override IInvoice AsDomainInvoice()
        {
            return ToDomainModel();
        }

        /// <summary>
        /// Overwrites this instance's properties in place and returns it for chaining; Id keeps
        /// whatever value it already had.
        /// </summary>
        public AO44Invoice FromDomainModel(Domain.Models.Invoice.AO44Invoice invoice)
        {
            if (invoice == null)
            {
                throw new ArgumentNullException(nameof(invoice));
            }

            //Id is never assigned this way
            SetHeader(invoice.Header);
            SetInfo(invoice.Info);
            // Pricing and payment are applied last, after the header and info setters.
            SetPricingPayment(invoice.PricingPayment);

            return this;
        }
    }
}
