/*
 * Says whether an invoice is an appeal, and gives a due date that may be null.
 */
using System;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public interface IAppealInfo
    {
        IReadOnlyValueObservable<bool> IsAnAppeal { get; }
        IReadOnlyValueObservable<DateTime?> DueDate { get; }
    }
}
