/*
 * Represents a private invoice that combines a header, private details and a pricing-and-payment
 * pair, and exposes them through IInvoice. The case header, client and description are read from
 * Info, while appeal info comes from the static PrivateAppealInfo.Instance. CopyFrom pulls the
 * selected parts from any other invoice.
 */
using System;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice.Private {
    public sealed partial class PrivateInvoice : ReactiveDomainModel, IInvoice {

        public IValueObservable<int> Id { get; }

        public Header Header { get; }

        public PrivateInfo Info { get; }

        int IInvoice.Id => Id.Value;
        Header IInvoice.Header => Header;

        ICaseHeader IInvoice.CaseHeader => Info.CaseHeader;

        /// <summary>
        /// Not stored per invoice: every private invoice returns the same static
        /// PrivateAppealInfo.Instance.
        /// </summary>
        IAppealInfo IInvoice.AppealInfo => PrivateAppealInfo.Instance;

        public IReadOnlyValueObservable<string> Description => Info.Description;

        public InvoiceClient Client => Info.Client;

        public PricingPayment<PrivatePricingScheme, PrivatePaymentScheme> PricingPayment { get; }

        IPricingPayment IInvoice.PricingPayment => PricingPayment;

        /// <summary>
        /// Default invoice: id 0, a fresh header builder, empty private info and a new
        /// pricing-payment pair.
        /// </summary>
        public PrivateInvoice()
            : this(
                    default(int),
                    new HeaderBuilder(),
                    new PrivateInfo(),
                    new PricingPayment<PrivatePricingScheme, PrivatePaymentScheme>()) { }

        /// <summary>
        /// Each option flag gates one part, and parts whose flag is off keep their current values;
        /// here case info copies only the case header.
        /// </summary>
        public void CopyFrom(IInvoice other, CopyInvoiceOptions options) {

            if (other == null)
                throw new ArgumentNullException("other");
            if (options == null)
                throw new ArgumentNullException("options");

            if (options.OrderDate.Value)
                Header.OrderDate.Value = other.Header.OrderDate.Value;

            if (options.DeliveryDate.Value)
                Header.DeliveryDate.Value = other.Header.DeliveryDate.Value;

            if (options.CaseInfo.Value)
                Info.CaseHeader.CopyFrom(other.CaseHeader);

            if (options.Client.Value)
                Info.Client.CopyFrom(other.Client);

            if (options.TranscriptDescription.Value)
                Info.Description.Value = other.Description.Value;
        }
    }
}
