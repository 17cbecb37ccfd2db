/*
 * Works out the amount still due and the forgiven amount from an invoice's total and its payments.
 * Both come from one balance stream, total minus paid, combined with the Forgiven flag. When the
 * invoice is forgiven, the balance moves from AmountDue to ForgivenAmount and AmountDue becomes
 * zero. The generic subclass builds default schemes through new() and returns them typed by
 * casting the base properties.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>
    /// An invoice's pricing joined with its payments: the amount still due is the total less what
    /// was paid, unless the rest was forgiven, in which case that rest is the forgiven amount.
    /// </summary>
    public class PricingPayment : ReactiveDomainModel, IPricingPayment
    {
        public PricingScheme PricingScheme { get; }

        public IPaymentScheme PaymentScheme { get; }

        public IReadOnlyValueObservable<Money> AmountDue { get; }

        public IReadOnlyValueObservable<Money> ForgivenAmount { get; }

        public PricingPayment(PricingScheme pricingScheme, IPaymentScheme paymentScheme)
        {
            PricingScheme = pricingScheme ?? throw new ArgumentNullException(nameof(pricingScheme));
            PaymentScheme = paymentScheme ?? throw new ArgumentNullException(nameof(paymentScheme));

            // Example: a total of 100.00 and 60.00 paid give 40.00. When not forgiven, AmountDue
            // is 40.00 and ForgivenAmount is 0.00; when forgiven, the two values swap.
            var balance = PricingScheme.Total.CombineLatest(PaymentScheme.TotalPaid, (total, paid) => total - paid);
            AmountDue = balance.CombineLatest(PaymentScheme.Forgiven, (rest, forgiven) => forgiven ? Money.Zero : rest).ToCached();
            ForgivenAmount = balance.CombineLatest(PaymentScheme.Forgiven, (rest, forgiven) => forgiven ? rest : Money.Zero).ToCached();
        }
    }

    public sealed class PricingPayment<TPricingScheme, TPaymentScheme> : PricingPayment
        where TPricingScheme : PricingScheme, new()
        where TPaymentScheme : class, IPaymentScheme, new()
    {
        /// <summary>
        /// The cast holds because both constructors pass only TPricingScheme and TPaymentScheme to
        /// the base.
        /// </summary>
        public new TPricingScheme PricingScheme => (TPricingScheme)base.PricingScheme;

        public new TPaymentScheme PaymentScheme => (TPaymentScheme)base.PaymentScheme;

        public PricingPayment()
            : this(new TPricingScheme(), new TPaymentScheme())
        {
        }

        public PricingPayment(TPricingScheme pricingScheme, TPaymentScheme paymentScheme)
            : base(pricingScheme, paymentScheme)
        {
        }
    }
}
