using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZALDERIX.Data.Tables.Invoice
{
    public sealed class PrivateInvoice : Invoice, IHasInRe
    {
        /// <summary>
        /// Both in-re columns are mapped explicitly to columns named after the properties. InReText
        /// is kept even while InRe is false, so toggling the flag does not lose the text.
        /// </summary>
        [Column(nameof(InRe))]
        public bool InRe { get; set; }

        [Column(nameof(InReText))]
        public string InReText { get; set; }

        public string DepositCheckNo { get; set; }
        public string PaidByCheckNo { get; set; }
        public string RefundCheckNo { get; set; }
        public DateTime? DepositDate { get; set; }
        public decimal Deposit { get; set; }
        public DateTime? RefundDate { get; set; }
        public decimal Refund { get; set; }
        public decimal Private_TranscriptAmount { get; set; }
        public string Private_TranscriptAmount_ItemDescription { get; set; }
        public decimal Private_AttendanceFeeAmount { get; set; }
        public string Private_AttendanceFeeAmount_ItemDescription { get; set; }
        public decimal TaxRate { get; set; }
        public decimal AdditionalTax { get; set; }

        #region IHasDomainConverter implementation

        /// <summary>
        /// Exposes the private invoice through the general IInvoice interface used by the base
        /// class.
        /// </summary>
        public override Domain.Models.Invoice.IInvoice AsDomainInvoice()
        {
            return this.ToDomainModel();
        }

        public Domain.Models.Invoice.Private.PrivateInvoice ToDomainModel()
        {
            return new Domain.Models.Invoice.Private.PrivateInvoice
            (
                id: Id,
                header: GetHeader(),
                info: GetInfo(),
                pricingPayment: GetPricingPayment()
            );
        }

        /// <summary>
        /// The info block combines the client, the case header chosen by InRe and the inherited
        /// TranscriptDescription.
        /// </summary>
        Domain.Models.Invoice.Private.PrivateInfo GetInfo()
        {
            return new Domain.Models.Invoice.Private.PrivateInfo(
                client: GetDomainInvoiceClient(),
                caseHeader: GetInReCaseHeader(),
                description: TranscriptDescription
            );
        }

        /// <summary>
        /// Example: with InRe true and InReText "Estate", the header holds CaseNo and
        /// InReCaseTitle("Estate"). With InRe false, it holds CaseNo and the plaintiff/defendant
        /// title instead.
        /// </summary>
        Domain.Models.InReCaseHeader GetInReCaseHeader()
        {
            if (InRe)
            {
                return new Domain.Models.InReCaseHeader(CaseNo, GetInReCaseTitle());
            }
            return new Domain.Models.InReCaseHeader(CaseNo, GetPlaintiffDefendantCaseTitle());
        }

        public override Domain.Models.Invoice.IPricingPayment GetIPricingPayment()
        {
            return GetPricingPayment();
        }

        /// <summary>
        /// Combines the pricing and payment schemes into one typed pair. The casts succeed because
        /// this sealed class's own overrides always return the private scheme types.
        /// </summary>
        Domain.Models.Invoice.PricingPayment<Domain.Models.Invoice.Private.PrivatePricingScheme,
                                              Domain.Models.Invoice.Private.PrivatePaymentScheme>
        GetPricingPayment()
        {
            return new Domain.Models.Invoice.PricingPayment<Domain.Models.Invoice.Private.PrivatePricingScheme,
                                                               Domain.Models.Invoice.Private.PrivatePaymentScheme>
            (
                pricingScheme: (Domain.Models.Invoice.Private.PrivatePricingScheme)GetPricingScheme(),
                paymentScheme: (Domain.Models.Invoice.Private.PrivatePaymentScheme)GetPaymentScheme()
            );
        }

        /// <summary>
        /// Payment, deposit and refund each become a check payment of check number, date and
        /// amount. The payment uses the inherited PaidDate and TotalPaid. Forgiveness date is
        /// always null, because no column stores it.
        /// </summary>
        public override Domain.Models.Invoice.IPaymentScheme GetPaymentScheme()
        {
            return new Domain.Models.Invoice.Private.PrivatePaymentScheme(
                payment: new Domain.Models.Invoice.CheckPayment(PaidByCheckNo, PaidDate, Domain.Models.Money.FromDecimal(TotalPaid)),
                deposit: new Domain.Models.Invoice.CheckPayment(DepositCheckNo, DepositDate, Domain.Models.Money.FromDecimal(Deposit)),
                refund: new Domain.Models.Invoice.CheckPayment(RefundCheckNo, RefundDate, Domain.Models.Money.FromDecimal(Refund)),
                forgiven: Forgiven,
                dateForgiven: null
            );
        }

        /// <summary>
        /// Each line item has a description and a unit price converted to Money. The sales tax rate
        /// stays a plain decimal, while the additional tax becomes Money.
        /// </summary>
        public override Domain.Models.Invoice.PricingScheme GetPricingScheme()
        {
            return new Domain.Models.Invoice.Private.PrivatePricingScheme(
                transcriptAmountItem: new Domain.Models.Invoice.SingularLineItem(
                    description: Private_TranscriptAmount_ItemDescription,
                    unitPrice: Domain.Models.Money.FromDecimal(Private_TranscriptAmount)
                ),
                attendanceFeesItem: new Domain.Models.Invoice.SingularLineItem(
                    description: Private_AttendanceFeeAmount_ItemDescription,
                    unitPrice: Domain.Models.Money.FromDecimal(Private_AttendanceFeeAmount)
                ),
                salesTaxRate: TaxRate,
                additionalTax: Domain.Models.Money.FromDecimal(AdditionalTax)
            );
        }

        /// <summary>
        /// Overwrites this row from a domain invoice in three steps and returns this. Any null
        /// part, or any null wrapped value read through .Value, throws midway and leaves the row
        /// partly updated.
        /// </summary>
        public PrivateInvoice FromDomainModel(Domain.Models.Invoice.Private.PrivateInvoice invoice)
        {
            if (invoice == null) { throw new ArgumentNullException(nameof(invoice)); }
            SetHeader(invoice.Header);
            SetInfo(invoice.Info);
            SetPricingPayment(invoice.PricingPayment);
            return this;
        }

        void SetInfo(Domain.Models.Invoice.Private.PrivateInfo info)
        {
            if (info == null) { throw new ArgumentNullException(nameof(info)); }

            SetInvoiceClient(info.Client);
            SetInReCaseHeader(info.CaseHeader);

            TranscriptDescription = info.Description.Value;
        }

        /// <summary>
        /// Stores both possible case titles whatever the flag says. The plaintiff/defendant title
        /// goes through the base setter and the in-re text is always copied, so a later flag change
        /// can switch titles without loss.
        /// </summary>
        public void SetInReCaseHeader(Domain.Models.InReCaseHeader caseHeader)
        {
            if(caseHeader == null) { throw new ArgumentNullException(nameof(caseHeader)); }
            CaseNo = caseHeader.CaseNumber.Value;
            SetPlaintiffDefendantCaseTitle(caseHeader.PlaintiffDefendantCaseTitle);
            InRe = caseHeader.IsInRe.Value;
            InReText = caseHeader.InReCaseTitle.InReDescription.Value;
        }

        /// <summary>
        /// Writes pricing first, then payment, refund, deposit and the forgiven flag. Each Money
        /// amount is read as its underlying value and cast to decimal for storage.
        /// </summary>
        void SetPricingPayment(Domain.Models.Invoice.PricingPayment<Domain.Models.Invoice.Private.PrivatePricingScheme,
                                                                       Domain.Models.Invoice.Private.PrivatePaymentScheme> pricingPayment)
        {
            if(pricingPayment == null) { throw new ArgumentNullException(nameof(pricingPayment)); }

            Private_TranscriptAmount = (decimal)pricingPayment.PricingScheme.TranscriptAmountItem.UnitPrice.Value;
            Private_TranscriptAmount_ItemDescription = pricingPayment.PricingScheme.TranscriptAmountItem.Description.Value;
            Private_AttendanceFeeAmount = (decimal)pricingPayment.PricingScheme.AttendanceFeesItem.UnitPrice.Value;
            Private_AttendanceFeeAmount_ItemDescription = pricingPayment.PricingScheme.AttendanceFeesItem.Description.Value;
            TaxRate = pricingPayment.PricingScheme.SalesTaxRate.Value;
            AdditionalTax = (decimal)pricingPayment.PricingScheme.AdditionalTax.Value;

            PaidByCheckNo = pricingPayment.PaymentScheme.Payment.CheckNumber.Value;
            PaidDate = pricingPayment.PaymentScheme.Payment.Date.Value;
            TotalPaid = (decimal)pricingPayment.PaymentScheme.Payment.Amount.Value;

            RefundCheckNo = pricingPayment.PaymentScheme.Refund.CheckNumber.Value;
            RefundDate = pricingPayment.PaymentScheme.Refund.Date.Value;
            Refund = (decimal)pricingPayment.PaymentScheme.Refund.Amount.Value;

            DepositCheckNo = pricingPayment.PaymentScheme.Deposit.CheckNumber.Value;
            DepositDate = pricingPayment.PaymentScheme.Deposit.Date.Value;
            Deposit = (decimal)pricingPayment.PaymentScheme.Deposit.Amount.Value;

            Forgiven = pricingPayment.PaymentScheme.Forgiven.Value;
        }

        Domain.Models.InReCaseTitle GetInReCaseTitle()
        {
            return new Domain.Models.InReCaseTitle(InReText);
        }

        /// <summary>
        /// Chooses the title type from the InRe flag: the in-re title when set, otherwise the
        /// plaintiff/defendant title.
        /// </summary>
        public override Domain.Models.CaseTitle GetCaseTitle()
        {
            if(!InRe)
            {
                return GetPlaintiffDefendantCaseTitle();
            }
            return GetInReCaseTitle();
        }

        /// <summary>
        /// Always returns an InReCaseHeader, which carries whichever title GetInReCaseHeader
        /// selects from the flag.
        /// </summary>
        public override Domain.Models.ICaseHeader GetCaseHeader()
        {
            return GetInReCaseHeader();
        }

        #endregion
    }
}
