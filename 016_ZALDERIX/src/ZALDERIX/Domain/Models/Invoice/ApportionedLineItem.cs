/*
 * Wraps a line item so that part of its total is not payable. The wrapped item's total and an
 * apportionment fraction produce ApportionedAmount, and Total is the wrapped total minus that
 * amount; both are recomputed when either input changes. Description, prices, quantity and
 * emptiness pass straight through to the wrapped item.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>
    /// Allows to make a portion of a line item not payable.
    /// </summary>
    public sealed class ApportionedLineItem<TLineItem> : ReactiveDomainModel, IMutableUnitPrice, ILineItem
        where TLineItem : LineItemBase, ILineItem, new()
    {
        public TLineItem LineItem { get; }

        public IReadOnlyValueObservable<decimal> Apportionment { get; }

        public IReadOnlyValueObservable<Money> ApportionedAmount { get; }

        public IReadOnlyValueObservable<Money> Subtotal => LineItem.Total;

        public IReadOnlyValueObservable<Money> Total { get; }

        public IReadOnlyValueObservable<string> Description => LineItem.Description;

        IValueObservable<Money> IMutableUnitPrice.UnitPrice => LineItem.UnitPrice;

        public IReadOnlyValueObservable<Money> UnitPrice => LineItem.UnitPrice;

        public IReadOnlyValueObservable<int> Quantity => LineItem.Quantity;

        public IReadOnlyValueObservable<bool> IsEmpty => LineItem.IsEmpty;

        /// <summary>
        /// With a constant zero apportionment the apportioned amount is zero, so Total equals the
        /// wrapped item's total.
        /// </summary>
        public ApportionedLineItem(TLineItem lineItem) : this(lineItem,
            Observable.Return(decimal.Zero).ToCached())
        {
        }

        public ApportionedLineItem(TLineItem lineItem, IReadOnlyValueObservable<decimal> apportionment)
        {
            LineItem = lineItem ?? throw new ArgumentNullException(nameof(lineItem));
            Apportionment = apportionment ?? throw new ArgumentNullException(nameof(apportionment));

            // Example: a total of 100 with apportionment 0.25 gives 100 × 0.75 = 75 apportioned,
            // so Total is 25.
            ApportionedAmount = Observable.CombineLatest(LineItem.Total, Apportionment,
                (total, appt) => total.GetApportionedAmount(appt)).ToCached();
            Total = Observable
                .CombineLatest(LineItem.Total, ApportionedAmount, (total, apptAmt) => total - apptAmt)
                .ToCached();
        }
    }

    public static class ApportionedLineItemExtensions
    {
        public static Money GetApportionedAmount(this Money subtotal, decimal apportionment)
        {
            // An apportionment of zero yields zero; any other value yields subtotal × (1 −
            // apportionment).
            return new Money((decimal)subtotal * (apportionment == decimal.Zero ? decimal.Zero : (decimal.One - apportionment)));
        }
    }
}
