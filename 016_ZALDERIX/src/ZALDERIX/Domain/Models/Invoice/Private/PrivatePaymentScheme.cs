/*
 * Models payment on a private invoice as three check payments (payment, deposit and refund) plus
 * forgiveness state held by the base class. TotalPaid combines the three amounts as deposit minus
 * refund plus payment. GetCashEvents reports the same three with an incoming or outgoing
 * direction. Equals compares the parts and the forgiveness fields, and Clone builds a new scheme
 * from cloned payments.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice.Private {
    public sealed class PrivatePaymentScheme : PaymentSchemeBase, IPaymentScheme, IEquatable<PrivatePaymentScheme>, IValueCloneable<PrivatePaymentScheme> {

        public IObservableList<IPayment> Payments { get; }

        public CheckPayment Payment { get; }

        public CheckPayment Deposit { get; }

        public CheckPayment Refund { get; }

        public override IReadOnlyValueObservable<Money> TotalPaid { get; }

        IPayment IPaymentScheme.Payment => Payment;

        IReadOnlyValueObservable<bool> IPaymentScheme.Forgiven => Forgiven;

        IReadOnlyValueObservable<DateTime?> IPaymentScheme.DateForgiven => DateForgiven;

        IReadOnlyValueObservable<Money> IPaymentScheme.TotalPaid => TotalPaid;

        public PrivatePaymentScheme()
            : this(
                    new CheckPayment(),
                    new CheckPayment(),
                    new CheckPayment(),
                    false,
                    default(DateTime?)) { }

        public PrivatePaymentScheme(
            CheckPayment payment,
            CheckPayment deposit,
            CheckPayment refund,
            bool forgiven,
            DateTime? dateForgiven)
            : base(forgiven, dateForgiven) {

            Payment = payment ?? throw new ArgumentNullException(nameof(payment));
            Deposit = deposit ?? throw new ArgumentNullException(nameof(deposit));
            Refund = refund ?? throw new ArgumentNullException(nameof(refund));

            // Payments lists only Payment and Deposit; Refund is left out of this list but still
            // lowers TotalPaid.
            Payments = new SourceList<IPayment>()
                .With(Payment, Deposit)
                .AsObservableList();

            // Recomputes whenever any amount changes, once all three have emitted; for example,
            // deposit 100, refund 30 and payment 250 give 320.
            TotalPaid = Observable.CombineLatest(Deposit.Amount, Refund.Amount, Payment.Amount, (d, r, p) => d - r + p).ToCached();
        }

        public bool Equals (PrivatePaymentScheme other) {
            // Null compares unequal; otherwise the base comparison, all three payments compared
            // with ==, and both forgiveness values must match.
            if (other != null)
                return base.Equals(other) &&
                    Payment == other.Payment &&
                    Deposit == other.Deposit &&
                    Refund == other.Refund &&
                    Forgiven.Value == other.Forgiven.Value &&
                    DateForgiven.Value == other.DateForgiven.Value;

            return false;
        }

        public override bool Equals(object obj) {
            var scheme = obj as PrivatePaymentScheme;
            if (scheme != null)
                return Equals(scheme);

            return false;
        }

        /// <summary>
        /// Every instance returns the same hash, so hashed collections separate schemes by Equals
        /// alone.
        /// </summary>
        public override int GetHashCode() {
            return 0;
        }

        public override IEnumerable<CashEvent> GetCashEvents() {
            // Yields deposit, refund and payment in that order; only the refund is outgoing.
            yield return new CashEvent(nameof(Deposit), Deposit, CashEvent.PaymentDirection.Incoming);
            yield return new CashEvent(nameof(Refund), Refund, CashEvent.PaymentDirection.Outgoing);
            yield return new CashEvent(nameof(Payment), Payment, CashEvent.PaymentDirection.Incoming);
        }

        public PrivatePaymentScheme Clone() {
            // Builds a new scheme from clones of the three payments and the current forgiveness
            // values.
            return new PrivatePaymentScheme(Payment.Clone(), Deposit.Clone(), Refund.Clone(), Forgiven.Value, DateForgiven.Value);
        }
    }
}
