/*
 * Models the payment arrangement for one CJA-24 appointment as a single BasicPayment, with
 * forgiveness state kept by the base class. The one payment feeds three things: the fixed one-item
 * Payments list, the TotalPaid figure and the single incoming cash event. Equality needs the base
 * state and the payment to match, and Clone builds a new scheme from a copy of the payment and the
 * current forgiveness values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DynamicData;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Reactive;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.Domain.Models.Invoice
{
	public sealed class CJA24PaymentScheme : PaymentSchemeBase, IPaymentScheme,
		IEquatable<CJA24PaymentScheme>, IValueCloneable<CJA24PaymentScheme>
	{
		public IObservableList<IPayment> Payments { get; }

		public BasicPayment Payment { get; }

		public override IReadOnlyValueObservable<Money> TotalPaid { get; }

		IPayment IPaymentScheme.Payment => Payment;

		IReadOnlyValueObservable<bool> IPaymentScheme.Forgiven => Forgiven;

		IReadOnlyValueObservable<DateTime?> IPaymentScheme.DateForgiven => DateForgiven;

		IReadOnlyValueObservable<Money> IPaymentScheme.TotalPaid => TotalPaid;

		public CJA24PaymentScheme()
            : this(new BasicPayment(), false, null)
        {
        }

        public CJA24PaymentScheme(BasicPayment payment, bool forgiven, DateTime? dateForgiven)
            : base(forgiven, dateForgiven)
        {
            Payment = payment ?? throw new ArgumentNullException(nameof(payment));
            // TotalPaid is the payment's own Amount observable rather than a derived copy, so an
            // edit to the amount shows in the total at once.
            TotalPaid = Payment.Amount;


            // The SourceList is not kept after this line, so no code can add to or remove from
            // Payments; it always holds exactly this payment.
            Payments = new SourceList<IPayment>().With(Payment).AsObservableList();
        }

		public bool Equals(CJA24PaymentScheme other)
			=> !(other is null) && base.Equals(other) && other.Payment == Payment;

		public override bool Equals(object obj)
			=> Equals(obj as CJA24PaymentScheme);

		public override IEnumerable<CashEvent> GetCashEvents()
		{
			// There is exactly one event, always incoming.
			yield return new CashEvent("Payment", Payment, CashEvent.PaymentDirection.Incoming);
		}

		public override int GetHashCode()
			=> 0;

		public CJA24PaymentScheme Clone()
			=> new CJA24PaymentScheme(Payment.Clone(), Forgiven.Value, DateForgiven.Value);

		public static bool operator ==(CJA24PaymentScheme left, CJA24PaymentScheme right)
			=> EqualityComparer<CJA24PaymentScheme>.Default.Equals(left, right);
		public static bool operator !=(CJA24PaymentScheme left, CJA24PaymentScheme right)
			=> !(left == right);
	}
}
