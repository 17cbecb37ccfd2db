/*
 * Builds a private invoice from its parts. It stamps the header with InvoiceKind.Private and wraps
 * the id as an observable property; a null header, info or pricing payment throws.
 */
using System;

namespace ZALDERIX.Domain.Models.Invoice.Private {
    public sealed partial class PrivateInvoice {

        public PrivateInvoice(
            int id,
            HeaderBuilder header,
            PrivateInfo info,
            PricingPayment<PrivatePricingScheme, PrivatePaymentScheme> pricingPayment) {

            Header = header?.Build(InvoiceKind.Private) ?? throw new ArgumentNullException(nameof(header));
            Info = info ?? throw new ArgumentNullException(nameof(info));
            PricingPayment = pricingPayment ?? throw new ArgumentNullException(nameof(pricingPayment));
            Id = ObservableProperty(id);
        }
    }
}
