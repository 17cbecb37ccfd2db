/*
 * Prices an SF1034 voucher from the standard page price group plus a miscellaneous charge, minus a
 * late delivery discount, with tax fixed at zero. It builds two item views. LineItems holds the
 * page categories and the charge. PopulatedArticleItems holds each category's individual items,
 * the charge and the discount, and keeps only the items that are not empty.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {
    public sealed class SF1034PricingScheme : PricingScheme, ILateDeliveryDiscount {

        public override IObservableList<ILineItem> LineItems { get; }

        public IObservableList<ILineItem> PopulatedArticleItems { get; }

        public StandardPagePriceGroup PagePrices { get; }

        public override IReadOnlyValueObservable<int> PageCount => PagePrices.PageCount;

        public SingularLineItem MiscellaneousCharge { get; }

        public IReadOnlyValueObservable<Money> PriceBeforeDiscount { get; }

        public SingularLineItem LateDeliveryDiscount { get; }

        public override IReadOnlyValueObservable<Money> Total { get; }

        public override IReadOnlyValueObservable<Money> PriceBeforeTax { get; }

        public override IReadOnlyValueObservable<Money> TotalTax { get; }

        public SF1034PricingScheme()
            : this(new StandardPagePriceGroup(),
                   new SingularLineItem(),
                   default(Money)) { }

        public SF1034PricingScheme (
            StandardPagePriceGroup pagePrices,
            SingularLineItem miscellaneousCharge,
            Money lateDeliveryDiscount) {

            PagePrices = pagePrices ?? throw new ArgumentNullException("pagePrices");
            MiscellaneousCharge = miscellaneousCharge ?? throw new ArgumentNullException("miscellaneousCharge");

            var priceBeforeDiscountSources = new IObservable<Money>[] {
                PagePrices.Total,
                MiscellaneousCharge.Total
            };

            // Sum of the page group total and the charge, emitted once both have a value.
            PriceBeforeDiscount = Observable.CombineLatest(priceBeforeDiscountSources)
                .Select(totals => totals.Sum())
                .ToCached();

            // The discount arrives as a plain amount and is wrapped in its own labelled line item.
            LateDeliveryDiscount = new SingularLineItem("Late delivery discount", lateDeliveryDiscount);

            // For example, pages 500 plus a charge of 25 give 525 before the discount, and a
            // discount of 50 leaves 475 before tax.
            PriceBeforeTax = Observable.CombineLatest(
                (IObservable<Money>)PriceBeforeDiscount,
                LateDeliveryDiscount.Total,
                (beforeDiscount, lateDelivery) => (beforeDiscount - lateDelivery)).ToCached();

            TotalTax = ReadOnlyFacade(Money.Zero);

            Total = TotalObs();

            // The discount is not part of LineItems; it appears only in PopulatedArticleItems.
            var lineItemSources = new IObservable<IChangeSet<ILineItem>>[] {
                PagePrices.LineItems.Connect(),
                new SourceList<ILineItem>()
                    .With(MiscellaneousCharge)
                    .Connect()
            };
            LineItems = Observable.Merge(lineItemSources)
                .AsObservableList();

            var articleLineItemSources = new IObservable<IChangeSet<ILineItem>>[] {
                PagePrices.CategoryItems.Connect().MergeMany(composite => composite.LineItems.Connect()),
                new SourceList<ILineItem>()
                    .With(MiscellaneousCharge,
                          LateDeliveryDiscount)
                    .Connect()
            };

            // An item is kept only while its IsEmpty stream reports false, and it enters or leaves
            // the list as that value changes.
            Func<ILineItem, IObservable<bool>> filterItems = l => l.IsEmpty.Select(isEmpty => !isEmpty);

            PopulatedArticleItems = Observable.Merge(articleLineItemSources)
                .FilterOnObservable(filterItems)
                .AsObservableList();
        }
    }
}
