/*
 * Takes a snapshot of a payment as a named, dated amount with a direction, and provides a signed
 * sum over these snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.Domain.Models.Invoice {
    public class CashEvent {
        public enum PaymentDirection { Incoming, Outgoing }
        public PaymentDirection Direction { get; }
        public string Name { get; }
        public DateTime? Date { get; }
        public decimal Amount { get; }
        public CashEvent(string name, IPayment payment, PaymentDirection direction) {
            if (payment is null) throw new ArgumentNullException(nameof(payment));
            Name = name;
            // Reads the payment's date and amount once, so later changes to the payment do not
            // reach this event.
            Date = payment.Date.Value;
            Amount = (decimal) payment.Amount.Value;
            Direction = direction;
        }
    }
    public static class CashEventExtensions {
        /// <summary>
        /// Incoming amounts count as positive and outgoing as negative, e.g. 100 in and 30 out sum
        /// to 70.
        /// </summary>
        public static decimal Sum(this IEnumerable<CashEvent> events) => events.Select(e => e.Amount * (decimal) (e.Direction == CashEvent.PaymentDirection.Incoming ? 1 : -1)).Sum();
    }
}
