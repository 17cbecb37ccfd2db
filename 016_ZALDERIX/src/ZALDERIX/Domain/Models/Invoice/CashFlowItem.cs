/*
 * Holds one cash flow entry as observable properties: its kind, method, description, date and
 * amount.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {
    public class CashFlowItem : ReactiveDomainModel {
        public IValueObservable<CashFlowKind> Kind { get; }
        public IValueObservable<CashFlowMethod> Method { get; }
        public IValueObservable<string> Description { get; }
        public IValueObservable<DateTime> Date { get; }
        public IValueObservable<decimal> Amount { get; }
        /// <summary>
        /// The default is a payment by the Other method with no description, a default DateTime and
        /// a zero amount.
        /// </summary>
        public CashFlowItem() : this(CashFlowKind.Payment, CashFlowMethod.Other, null, default, decimal.Zero) { }
        public CashFlowItem(CashFlowKind kind, CashFlowMethod method, string description, DateTime date, decimal amount) {
            Kind = ObservableProperty(kind);
            Method = ObservableProperty(method);
            Description = ObservableProperty(description);
            Date = ObservableProperty(date);
            Amount = ObservableProperty(amount);
        }
    }
}
