using System;
using System.Collections.Generic;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>How an invoice is paid: the main payment, the total paid and any forgiveness.</summary>
    public interface IPaymentScheme
    {
        IPayment Payment { get; }
        IReadOnlyValueObservable<bool> Forgiven { get; }
        IReadOnlyValueObservable<DateTime?> DateForgiven { get; }
        IReadOnlyValueObservable<Money> TotalPaid { get; }
        IEnumerable<CashEvent> GetCashEvents();
    }
}
