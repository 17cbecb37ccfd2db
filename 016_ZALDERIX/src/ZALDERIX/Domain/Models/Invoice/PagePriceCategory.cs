/*
 * Bundles three per-page line items of one category (original, first copy, second copy) into one
 * composite item. The constructor combines their Quantity, Total and IsEmpty streams and caches
 * the results, so Count, UnitPrice and IsEmpty follow any change in a child. SetRates writes a
 * CategoryRate's three prices into the children, and their totals then flow back into UnitPrice.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using ZALDERIX.Domain.Models.TranscriptRate;

namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>
    /// The pages of one delivery category: the original and two kinds of copies, each its own line
    /// item. The category's price is the sum of the three totals, and its page count the sum of
    /// their quantities.
    /// </summary>
    public sealed class PagePriceCategory<TLineItem> : CompositeLineItem
        where TLineItem : ILineItem, IMutableUnitPrice
    {
        public TLineItem OriginalPagePrice { get; }
        public TLineItem FirstCopyPagePrice { get; }
        public TLineItem SecondCopyPagePrice { get; }

        public IReadOnlyValueObservable<int> Count { get; }
        /// <summary>The copy pages: first and additional copies, without the original.</summary>
        public IReadOnlyValueObservable<int> NumberOfCopies { get; }
        public override IReadOnlyValueObservable<Money> UnitPrice { get; }
        public override IObservableList<ILineItem> LineItems { get; }
        public override IReadOnlyValueObservable<bool> IsEmpty { get; }

        public PagePriceCategory(string description, TLineItem originalPagePrice, TLineItem firstCopyPagePrice, TLineItem secondCopyPagePrice)
            : base(description)
        {
            if (originalPagePrice == null) throw new ArgumentNullException(nameof(originalPagePrice));
            if (firstCopyPagePrice == null) throw new ArgumentNullException(nameof(firstCopyPagePrice));
            if (secondCopyPagePrice == null) throw new ArgumentNullException(nameof(secondCopyPagePrice));

            OriginalPagePrice = originalPagePrice;
            FirstCopyPagePrice = firstCopyPagePrice;
            SecondCopyPagePrice = secondCopyPagePrice;

            // The array fixes the order of LineItems as original, first copy, second copy, and
            // every combined stream below reuses it.
            ILineItem[] items = { OriginalPagePrice, FirstCopyPagePrice, SecondCopyPagePrice };
            LineItems = new SourceList<ILineItem>().With(items).AsObservableList();
            // Example: quantities 10, 2 and 1 give a Count of 13, while NumberOfCopies leaves out
            // the original and gives 3.
            Count = Observable.CombineLatest(items.Select(i => i.Quantity)).Select(q => q.Sum()).ToCached();
            NumberOfCopies = FirstCopyPagePrice.Quantity.CombineLatest(SecondCopyPagePrice.Quantity, (first, second) => first + second).ToCached();
            // The category's UnitPrice is the sum of the children's totals, not a per-page price:
            // totals 30.00, 4.00 and 1.50 give 35.50.
            UnitPrice = Observable.CombineLatest(items.Select(i => i.Total)).Select(t => t.Sum()).ToCached();
            // The category counts as empty only when all three children are empty.
            IsEmpty = Observable.CombineLatest(items.Select(i => i.IsEmpty)).Select(e => e.All(isEmpty => isEmpty)).ToCached();
        }

        public void SetRates(CategoryRate rates)
        {
            if (rates == null) throw new ArgumentNullException(nameof(rates));

            ((IMutableUnitPrice)OriginalPagePrice).UnitPrice.Value = rates.OriginalPrice;
            ((IMutableUnitPrice)FirstCopyPagePrice).UnitPrice.Value = rates.FirstCopyPrice;
            ((IMutableUnitPrice)SecondCopyPagePrice).UnitPrice.Value = rates.AdditionalCopyPrice;
        }

        /// <summary>
        /// Zero rates bring every child's total, and so UnitPrice, to zero, while the page
        /// quantities stay as they are.
        /// </summary>
        public void ClearRates() => SetRates(new CategoryRate(Money.Zero, Money.Zero, Money.Zero));
    }
}
