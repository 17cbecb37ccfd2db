/*
 * Represents an SF1034 voucher: a header built for the SF1034 kind, voucher details and a
 * pricing-and-payment pair. These are exposed through IInvoice and through the case kind and duty
 * district interfaces. Most interface members read straight from Info. CopyFrom copies the chosen
 * parts from another invoice and takes the extra fields only when the source type carries them.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {
    public sealed class SF1034Voucher : ReactiveDomainModel, IInvoice, IHasCaseKind, IHasDutyDistrictCode {

        public IValueObservable<int> Id { get; }

        public Header Header { get; }

        public SF1034Info Info { get; }

        int IInvoice.Id => Id.Value;
        Header IInvoice.Header => Header;

        ICaseHeader IInvoice.CaseHeader => Info.CaseHeader;

        InvoiceClient IInvoice.Client => Info.Client;

        public PricingPayment<SF1034PricingScheme, SF1034PaymentScheme> PricingPayment { get; }

        IPricingPayment IInvoice.PricingPayment => PricingPayment;

        IReadOnlyValueObservable<CaseKind> IHasCaseKind.CaseKind => Info.CaseKind;

        IAppealInfo IInvoice.AppealInfo => Info.AppealInfo;

        IReadOnlyValueObservable<string> IInvoice.Description => Info.Description;

        IReadOnlyValueObservable<string> IHasDutyDistrictCode.DutyDistrictCode => Info.DutyDistrictCode;

        /// <summary>
        /// Default voucher: id 0, a fresh header builder, empty details and a new pricing-payment
        /// pair.
        /// </summary>
        public SF1034Voucher()
            : this(default(int),
                   new HeaderBuilder(),
                   new SF1034Info(),
                   new PricingPayment<SF1034PricingScheme, SF1034PaymentScheme>()) { }

        public SF1034Voucher (
            int id,
            HeaderBuilder headerBuilder,
            SF1034Info info,
            PricingPayment<SF1034PricingScheme, SF1034PaymentScheme> pricingPayment) {

            // A null builder throws before Build runs, and a null result from Build throws with
            // the same argument name; the header is always built with InvoiceKind.SF1034.
            Header = headerBuilder?.Build(InvoiceKind.SF1034) ?? throw new ArgumentNullException(nameof(headerBuilder));
            Info = info ?? throw new ArgumentNullException(nameof(info));
            PricingPayment = pricingPayment ?? throw new ArgumentNullException(nameof(pricingPayment));

            Id = ObservableProperty(id);
        }

        public void CopyFrom(IInvoice other, CopyInvoiceOptions options) {

            if (other == null)
                throw new ArgumentNullException("other");
            if (options == null)
                throw new ArgumentNullException("options");

            if (options.OrderDate.Value)
                Header.OrderDate.Value = other.Header.OrderDate.Value;

            if (options.DeliveryDate.Value)
                Header.DeliveryDate.Value = other.Header.DeliveryDate.Value;

            if (options.CaseInfo.Value) {

                // Case kind is copied only from invoices that have one; otherwise the current
                // value stays.
                if (other is IHasCaseKind otherCaseKind)
                    Info.CaseKind.Value = otherCaseKind.CaseKind.Value;

                // Appeal info and the case header are copied from every kind of source invoice.
                Info.AppealInfo.CopyFrom(other.AppealInfo);
                Info.CaseHeader.CopyFrom(other.CaseHeader);

                if (other is IHasDutyDistrictCode otherDistrictCode)
                    Info.DutyDistrictCode.Value = otherDistrictCode.DutyDistrictCode.Value;
            }


            if (options.Client.Value) {

                Info.Client.CopyFrom(other.Client);

                // Office kind comes only from AO44 or SF1034 sources. The AO44 value is nullable
                // and is copied only when set, while the SF1034 value is copied as is.
                if (other is AO44Invoice otherAO44) {
                    if (otherAO44.Info.ProvidedToOfficeKind.Value.HasValue)
                        Info.ProvidedToOfficeKind.Value = otherAO44.Info.ProvidedToOfficeKind.Value.Value;
                }
                else if (other is SF1034Voucher otherSF1034)
                    Info.ProvidedToOfficeKind.Value = otherSF1034.Info.ProvidedToOfficeKind.Value;
            }

            // The description is read through IInvoice, so any invoice kind can supply it.
            if (options.TranscriptDescription.Value)
                Info.Description.Value = other.Description.Value;
        }
    }
}
