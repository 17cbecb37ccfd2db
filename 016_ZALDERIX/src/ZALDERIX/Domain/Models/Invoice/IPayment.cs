/*
 * Exposes one payment as an observable date and amount, and whether it is blank.
 */
using System;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public interface IPayment
    {
        IReadOnlyValueObservable<DateTime?> Date { get; }
        IReadOnlyValueObservable<Money> Amount { get; }
        bool IsBlank { get; }
    }
}
