/*
 * A payment scheme with exactly one payment. The payment's amount is exposed directly as the total
 * paid, the same payment is the only entry in the observable payments list, and it is reported as
 * one incoming cash event.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using DynamicData;
using ZALDERIX.Domain.Models.Validatable;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class SF1034PaymentScheme : PaymentSchemeBase, IPaymentScheme, IEquatable<SF1034PaymentScheme>, IValueCloneable<SF1034PaymentScheme>
    {
        public IObservableList<IPayment> Payments { get; }
        public BasicPayment Payment { get; }
        public override System.Reactive.IReadOnlyValueObservable<Money> TotalPaid { get; }

        IPayment IPaymentScheme.Payment => Payment;
        System.Reactive.IReadOnlyValueObservable<bool> IPaymentScheme.Forgiven => Forgiven;
        System.Reactive.IReadOnlyValueObservable<DateTime?> IPaymentScheme.DateForgiven => DateForgiven;
        System.Reactive.IReadOnlyValueObservable<Money> IPaymentScheme.TotalPaid => TotalPaid;


        /// <summary>
        /// Defaults to a fresh payment, not forgiven and with no forgiveness date.
        /// </summary>
        public SF1034PaymentScheme() : this(new BasicPayment(), false, default)
        {

        }

        public SF1034PaymentScheme(
            BasicPayment payment,
            bool forgiven,
            DateTime? dateForgiven
            ) : base(forgiven, dateForgiven)
        {
            Payment = payment ?? throw new ArgumentNullException(nameof(payment));
            // Total paid is the payment's Amount observable itself, so editing the amount updates
            // the total with no extra subscription.
            TotalPaid = Payment.Amount;
            // The source list is not kept, so the exposed list stays at this one payment.
            Payments = new SourceList<IPayment>().With(Payment).AsObservableList();
        }


        public bool Equals(SF1034PaymentScheme other)
        {
            if (!(other is null))
            {
                // After the base checks of total, forgiveness and date, payments are compared with
                // BasicPayment's == operator.
                return base.Equals(other) &&
                    other.Payment == Payment;
            }

            return false;
        }
        public override bool Equals(object obj) => Equals(obj as SF1034PaymentScheme);

        public override IEnumerable<CashEvent> GetCashEvents()
        {
            // Being an iterator, this builds a new CashEvent on each enumeration.
            yield return new CashEvent(
                "Payment",
                Payment,
                CashEvent.PaymentDirection.Incoming);
        }
        public override int GetHashCode() => 0;


        /// <summary>
        /// Copies the current forgiveness values rather than sharing their observables, so changing
        /// them on the copy leaves the original untouched.
        /// </summary>
        public SF1034PaymentScheme Clone() => new SF1034PaymentScheme(Payment.Clone(), Forgiven.Value, DateForgiven.Value);


        public static bool operator ==(SF1034PaymentScheme left, SF1034PaymentScheme right) => EqualityComparer<SF1034PaymentScheme>.Default.Equals(left, right);
        public static bool operator !=(SF1034PaymentScheme left, SF1034PaymentScheme right) => !(left == right);
    }
}
