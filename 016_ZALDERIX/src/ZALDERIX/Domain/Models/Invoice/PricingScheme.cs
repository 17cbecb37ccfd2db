using System.Reactive;
using System.Reactive.Linq;
using DynamicData;

namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>What an invoice charges: its line items, the price before tax, the tax and the total.</summary>
    public abstract class PricingScheme : ReactiveDomainModel
    {
        public abstract IReadOnlyValueObservable<int> PageCount { get; }
        public abstract IObservableList<ILineItem> LineItems { get; }
        public abstract IReadOnlyValueObservable<Money> PriceBeforeTax { get; }
        public abstract IReadOnlyValueObservable<Money> TotalTax { get; }
        public abstract IReadOnlyValueObservable<Money> Total { get; }

        /// <summary>The total as price before tax plus total tax; call it once both are set.</summary>
        protected IReadOnlyValueObservable<Money> TotalObs()
            => PriceBeforeTax.CombineLatest(TotalTax, (beforeTax, tax) => beforeTax + tax).ToCached();
    }
}
