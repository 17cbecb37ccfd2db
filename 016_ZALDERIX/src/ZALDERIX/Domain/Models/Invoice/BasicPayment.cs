/*
 * An undated payment record made of a date and an amount, both observable and settable. It can be
 * cloned, compared by value and tested against a blank default.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

    public sealed class BasicPayment : ReactiveDomainModel, IPayment, IEquatable<BasicPayment>, IValueCloneable<BasicPayment> {

        /// <summary>
        /// The blank reference has a null date and a default Money amount. IsBlank compares against
        /// it by value, so a payment that is edited back to those values becomes blank again.
        /// </summary>
        private static readonly BasicPayment Blank = new BasicPayment();

        public IValueObservable<DateTime?> Date { get; }

        public IValueObservable<Money> Amount { get; }

        IReadOnlyValueObservable<DateTime?> IPayment.Date => Date;

        IReadOnlyValueObservable<Money> IPayment.Amount => Amount;

        public bool IsBlank => Equals(Blank);

        public BasicPayment() : this(null, default(Money)) { }

        public BasicPayment(DateTime? date, Money amount) {
            // The date is run through Coercers.DatePartNullable, and the amount is stored as
            // given.
            Date = ObservableProperty(date, Coercers.DatePartNullable);
            Amount = ObservableProperty(amount);
        }

        /// <summary>
        /// The clone copies current values into fresh observables, so the two payments change
        /// independently from then on.
        /// </summary>
        public BasicPayment Clone() { return new BasicPayment(Date.Value, Amount.Value); }

        public bool Equals(BasicPayment other) {
            if (other == null) return false;
            return other.Date.Value == Date.Value && other.Amount.Value == Amount.Value;
        }

        public override bool Equals(object obj) { return Equals(obj as BasicPayment); }

        /// <summary>
        /// The hash is constant because Date and Amount can change after hashing.
        /// </summary>
        public override int GetHashCode() { return 0; }

        public static bool operator ==(BasicPayment left, BasicPayment right) { return EqualityComparer<BasicPayment>.Default.Equals(left, right); }

        public static bool operator !=(BasicPayment left, BasicPayment right) { return !(left == right); }

    }

}
