/*
 * Joins a pricing scheme with a payment scheme and exposes the observable amount due and amount
 * forgiven.
 */
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public interface IPricingPayment
    {
        PricingScheme PricingScheme { get; }
        IPaymentScheme PaymentScheme { get; }
        IReadOnlyValueObservable<Money> AmountDue { get; }
        IReadOnlyValueObservable<Money> ForgivenAmount { get; }
    }
}
