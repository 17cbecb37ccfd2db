/*
 * Base for payment schemes: holds whether and when the debt was forgiven, leaves the amount paid
 * and the cash events to subclasses, and compares schemes by total paid and forgiveness.
 */
using System;
using System.Collections.Generic;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public abstract class PaymentSchemeBase : ReactiveDomainModel
    {
        public abstract System.Reactive.IReadOnlyValueObservable<Money> TotalPaid { get; }
        public System.Reactive.IValueObservable<bool> Forgiven { get; }
        public System.Reactive.IValueObservable<DateTime?> DateForgiven { get; }

        public PaymentSchemeBase(bool forgiven, DateTime? dateForgiven)
        {
            Forgiven = ObservableProperty(forgiven);
            // The forgiveness date may be null and is passed through Coercers.DatePartNullable.
            DateForgiven = ObservableProperty(dateForgiven, Coercers.DatePartNullable);
        }

        public abstract IEnumerable<CashEvent> GetCashEvents();

        protected bool Equals(PaymentSchemeBase other)
        {
            if (!(other is null))
            {
                // Nullable dates compare equal when both are null; one null and one set are
                // unequal.
                return
                    TotalPaid.Value == other.TotalPaid.Value &&
                    Forgiven.Value == other.Forgiven.Value &&
                    DateForgiven.Value == other.DateForgiven.Value;
            }

            return false;
        }

        public override bool Equals(object obj) => Equals(obj as PaymentSchemeBase);

        /// <summary>
        /// A constant hash stays consistent with this equality even though the compared values are
        /// mutable.
        /// </summary>
        public override int GetHashCode() => 0;


        public static bool operator ==(PaymentSchemeBase left, PaymentSchemeBase right) => EqualityComparer<PaymentSchemeBase>.Default.Equals(left, right);
        public static bool operator !=(PaymentSchemeBase left, PaymentSchemeBase right) => !(left == right);
    }
}
