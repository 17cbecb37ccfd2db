/*
 * Combines a header, an AO44Info and a pricing/payment pair into an invoice. The invoice is
 * exposed through IInvoice, IHasCaseKind and IHasDutyDistrictCode, whose explicit members forward
 * to Info. CopyFrom copies groups of fields from another invoice, and each group is gated by its
 * own flag in CopyInvoiceOptions. Fields that exist only on certain invoice types are copied only
 * when the source's runtime type matches; otherwise the target keeps its current value.
 */
using System;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class AO44Invoice : ReactiveDomainModel, IInvoice, IHasCaseKind, IHasDutyDistrictCode
    {
        public IValueObservable<int> Id { get; }

        public Header Header { get; }

        public AO44Info Info { get; }

        public PricingPayment<AO44PricingScheme, AO44PaymentScheme> PricingPayment { get; }

        /// <summary>
        /// Returns a snapshot of the current Id value, not the observable itself.
        /// </summary>
        int IInvoice.Id => Id.Value;

        Header IInvoice.Header => Header;

        ICaseHeader IInvoice.CaseHeader => Info.CaseHeader;

        InvoiceClient IInvoice.Client => Info.Client;

        IPricingPayment IInvoice.PricingPayment => PricingPayment;

        IReadOnlyValueObservable<CaseKind> IHasCaseKind.CaseKind => Info.CaseKind;

        IAppealInfo IInvoice.AppealInfo => Info.ProvidedUnderCondition.AppealInfo;

        IReadOnlyValueObservable<string> IInvoice.Description => Info.Description;

        IReadOnlyValueObservable<string> IHasDutyDistrictCode.DutyDistrictCode => Info.DutyDistrictCode;

        public AO44Invoice()
            : this(0, new HeaderBuilder(), new AO44Info(), new PricingPayment<AO44PricingScheme, AO44PaymentScheme>()) { }

        public AO44Invoice(int id, HeaderBuilder headerBuilder, AO44Info info, PricingPayment<AO44PricingScheme, AO44PaymentScheme> pricingPayment)
        {
            // A null headerBuilder makes the null-conditional expression yield null, which is
            // turned into ArgumentNullException; otherwise the header is built as
            // InvoiceKind.AO44.
            Header = headerBuilder?.Build(InvoiceKind.AO44) ?? throw new ArgumentNullException(nameof(headerBuilder));
            Info = info ?? throw new ArgumentNullException(nameof(info));
            PricingPayment = pricingPayment ?? throw new ArgumentNullException(nameof(pricingPayment));
            Id = ObservableProperty(id);
        }

        public void CopyFrom(IInvoice other, CopyInvoiceOptions options)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // Each flag is read through Value; a false flag leaves that group of target fields
            // unchanged.
            if (options.OrderDate.Value)
            {
                Header.OrderDate.Value = other.Header.OrderDate.Value;
            }

            if (options.DeliveryDate.Value)
            {
                Header.DeliveryDate.Value = other.Header.DeliveryDate.Value;
            }

            if (options.CaseInfo.Value)
            {
                // A source that does not implement IHasCaseKind leaves the target's case kind as
                // it was.
                if (other is IHasCaseKind caseKind)
                {
                    Info.CaseKind.Value = caseKind.CaseKind.Value;
                }

                CopyAppealInfo(other);
                Info.CaseHeader.CopyFrom(other.CaseHeader);

                if (other is IHasDutyDistrictCode dutyDistrictCode)
                {
                    Info.DutyDistrictCode.Value = dutyDistrictCode.DutyDistrictCode.Value;
                }
            }

            if (options.Client.Value)
            {
                Info.Client.CopyFrom(other.Client);

                // ProvidedToOfficeKind is copied only from an AO44Invoice or SF1034Voucher; for
                // any other source type, only the client is copied.
                if (other is AO44Invoice ao44Invoice)
                {
                    Info.ProvidedToOfficeKind.Value = ao44Invoice.Info.ProvidedToOfficeKind.Value;
                }
                else if (other is SF1034Voucher voucher)
                {
                    Info.ProvidedToOfficeKind.Value = voucher.Info.ProvidedToOfficeKind.Value;
                }
            }

            if (options.TranscriptDescription.Value)
            {
                Info.Description.Value = other.Description.Value;
            }
        }

        /// <summary>
        /// Sets the appeal condition, case number and due date from the source. Only an AO44 source
        /// copies its condition directly; any other source has the condition derived from its
        /// appeal flag.
        /// </summary>
        private void CopyAppealInfo(IInvoice other)
        {
            if (other is AO44Invoice ao44Invoice)
            {
                Info.ProvidedUnderCondition.Condition.Value = ao44Invoice.Info.ProvidedUnderCondition.Condition.Value;

                // For an AO44 source, other.AppealInfo is that invoice's
                // Info.ProvidedUnderCondition.AppealInfo, so the case number is copied only when
                // the source is an appeal.
                if (other.AppealInfo.IsAnAppeal.Value)
                {
                    Info.ProvidedUnderCondition.AppealInfo.CaseNumber.Value = ao44Invoice.Info.ProvidedUnderCondition.AppealInfo.CaseNumber.Value;
                }
            }
            else
            {
                // Example: a source with IsAnAppeal true gives Appeal; false gives None.
                Info.ProvidedUnderCondition.Condition.Value = other.AppealInfo.IsAnAppeal.Value
                    ? AO44ProvidedUnderConditionKind.Appeal
                    : AO44ProvidedUnderConditionKind.None;

                // A CJA24Voucher's appeals docket reference is copied as the case number even when
                // the voucher is not an appeal.
                if (other is CJA24Voucher voucher)
                {
                    Info.ProvidedUnderCondition.AppealInfo.CaseNumber.Value = voucher.Info.DocketReference.Appeals.Value;
                }
            }

            // The due date is copied only for an appealed source; otherwise the target keeps its
            // previous due date.
            if (other.AppealInfo.IsAnAppeal.Value)
            {
                Info.ProvidedUnderCondition.AppealInfo.DueDate.Value = other.AppealInfo.DueDate.Value;
            }
        }
    }
}
