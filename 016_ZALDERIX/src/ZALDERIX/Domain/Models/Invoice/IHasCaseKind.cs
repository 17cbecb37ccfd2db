/*
 * Marks a model that exposes its case kind as an observable value.
 */
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public interface IHasCaseKind
    {
        IReadOnlyValueObservable<CaseKind> CaseKind { get; }
    }
}
