/*
 * Holds the check payments for government-paid work: a payment, a deposit and a refund, each a
 * CheckPayment, with forgiveness state kept by PaymentSchemeBase. The three checks are fixed at
 * construction and are never replaced; only their observable values change. TotalPaid is built
 * from their Amount streams, so it recomputes whenever any amount changes. Payments exposes the
 * payment and deposit as an observable list. GetCashEvents reports all three checks with a
 * direction for each.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;

namespace ZALDERIX.Domain.Models.Invoice {

    public sealed class AO44PaymentScheme : PaymentSchemeBase, IPaymentScheme, IEquatable<AO44PaymentScheme>, IValueCloneable<AO44PaymentScheme> {

        public IObservableList<IPayment> Payments { get; }

        public CheckPayment Payment { get; }
        public CheckPayment Deposit { get; }
        public CheckPayment Refund { get; }

        public override IReadOnlyValueObservable<Money> TotalPaid { get; }

        IPayment IPaymentScheme.Payment => Payment;

        IReadOnlyValueObservable<bool> IPaymentScheme.Forgiven {
            get { return Forgiven; }
        }

        IReadOnlyValueObservable<DateTime?> IPaymentScheme.DateForgiven {
            get { return DateForgiven; }
        }

        IReadOnlyValueObservable<Money> IPaymentScheme.TotalPaid => TotalPaid;

        public AO44PaymentScheme() : this(new CheckPayment(), new CheckPayment(), new CheckPayment(), false, null) { }

        public AO44PaymentScheme(CheckPayment payment, CheckPayment deposit, CheckPayment refund, bool forgiven, DateTime? dateForgiven) : base(forgiven, dateForgiven) {
            if (payment == null) throw new ArgumentNullException("payment");
            if (deposit == null) throw new ArgumentNullException("deposit");
            if (refund == null) throw new ArgumentNullException("refund");
            Payment = payment;
            Deposit = deposit;
            Refund = refund;
            // The list is filled once with Payment and Deposit and exposed read-only, so callers
            // can watch it but cannot add to it or remove from it.
            Payments = new SourceList<IPayment>().With(Payment, Deposit).AsObservableList();
            // The total is deposit minus refund plus payment, recomputed on every change to any of
            // the three amounts. For example, a deposit of 100, a refund of 20 and a payment of 50
            // give 130.
            TotalPaid = Observable.CombineLatest(Deposit.Amount, Refund.Amount, Payment.Amount, (d, r, p) => d - r + p).ToCached();
        }

        public bool Equals(AO44PaymentScheme other) {
            if (other == null) return false;
            // Payment, Deposit and Refund are compared by value through the CheckPayment == operator. The
            // current Forgiven and DateForgiven values are compared as well, on top of
            // base.Equals.
            return base.Equals(other) && Payment == other.Payment && Deposit == other.Deposit && Refund == other.Refund && Forgiven.Value == other.Forgiven.Value && DateForgiven.Value == other.DateForgiven.Value;
        }

        public override bool Equals(object obj) { return Equals(obj as AO44PaymentScheme); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// The events are yielded lazily in a fixed order: Deposit, then Refund, then Payment. Only
        /// Refund is marked Outgoing.
        /// </summary>
        public override IEnumerable<CashEvent> GetCashEvents() {
            yield return new CashEvent("Deposit", Deposit, CashEvent.PaymentDirection.Incoming);
            yield return new CashEvent("Refund", Refund, CashEvent.PaymentDirection.Outgoing);
            yield return new CashEvent("Payment", Payment, CashEvent.PaymentDirection.Incoming);
        }

        public override string ToString() {
            return string.Format("Payment=[{0}] Deposit=[{1}] Refund=[{2}] Forgiven={3} DateForgiven={4}", Payment, Deposit, Refund, Forgiven, DateForgiven);
        }

        /// <summary>
        /// Each check is cloned into new observables, and Forgiven and DateForgiven are read as
        /// current values. Later edits to the copy therefore never reach this instance.
        /// </summary>
        public AO44PaymentScheme Clone() { return new AO44PaymentScheme(Payment.Clone(), Deposit.Clone(), Refund.Clone(), Forgiven.Value, DateForgiven.Value); }

    }

}
