/*
 * A payment made by check: a check number, a date and an amount, each an observable property. It
 * is used as the payment, deposit and refund of the government-paid scheme. Value equality,
 * cloning and a blank test let callers tell real entries from defaults.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

    /// <summary>
    /// The class is not sealed. Equals(object) uses an as-cast, so a subclass instance can compare
    /// equal to a base instance.
    /// </summary>
    public class CheckPayment : ReactiveDomainModel, IPayment, IEquatable<CheckPayment>, IValueCloneable<CheckPayment> {

        /// <summary>
        /// The blank reference has a null number, a null date and a default Money amount. IsBlank
        /// compares against it with Equals.
        /// </summary>
        private static readonly CheckPayment Blank = new CheckPayment();

        public IValueObservable<string> CheckNumber { get; }

        public IValueObservable<DateTime?> Date { get; }

        public IValueObservable<Money> Amount { get; }

        IReadOnlyValueObservable<DateTime?> IPayment.Date => Date;

        IReadOnlyValueObservable<Money> IPayment.Amount => Amount;

        public bool IsBlank => Equals(Blank);

        public CheckPayment() : this(null, null, default(Money)) { }

        public CheckPayment(string number, DateTime? date, Money amount) {
            // The check number is run through Coercers.TrimString, and the date through
            // Coercers.DatePartNullable.
            CheckNumber = ObservableProperty(number, Coercers.TrimString);
            Date = ObservableProperty(date, Coercers.DatePartNullable);
            Amount = ObservableProperty(amount);
        }

        public CheckPayment Clone() { return new CheckPayment(CheckNumber.Value, Date.Value, Amount.Value); }

        public bool Equals(CheckPayment other) {
            if (other == null) return false;
            // Check numbers are compared through DomainHelpers.StringEquals, while date and amount
            // use ==.
            return DomainHelpers.StringEquals(CheckNumber.Value, other.CheckNumber.Value) && Date.Value == other.Date.Value && Amount.Value == other.Amount.Value;
        }

        public override bool Equals(object obj) { return Equals(obj as CheckPayment); }

        public override int GetHashCode() { return 0; }

        public static bool operator ==(CheckPayment left, CheckPayment right) { return EqualityComparer<CheckPayment>.Default.Equals(left, right); }

        public static bool operator !=(CheckPayment left, CheckPayment right) { return !(left == right); }

        /// <summary>
        /// Prints the current values, so the text reflects any edits made so far.
        /// </summary>
        public override string ToString() { return string.Format("No='{0}' Date={1} Amount={2}", CheckNumber.Value, Date.Value, Amount.Value); }

    }

}
