using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>One line of an invoice: unit price times quantity gives the total.</summary>
    public interface ILineItem
    {
        IReadOnlyValueObservable<string> Description { get; }
        IReadOnlyValueObservable<Money> UnitPrice { get; }
        IReadOnlyValueObservable<int> Quantity { get; }
        IReadOnlyValueObservable<Money> Total { get; }
        IReadOnlyValueObservable<bool> IsEmpty { get; }
    }
}
