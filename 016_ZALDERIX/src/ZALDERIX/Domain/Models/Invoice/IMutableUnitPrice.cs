using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>A line item whose unit price can be set, for example from a rate schedule.</summary>
    public interface IMutableUnitPrice
    {
        IValueObservable<Money> UnitPrice { get; }
    }
}
