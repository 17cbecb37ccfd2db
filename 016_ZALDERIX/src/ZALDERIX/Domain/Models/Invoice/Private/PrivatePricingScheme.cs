/*
 * Prices a private invoice from two line items, the transcript amount and the attendance fees,
 * with no page count. Their totals sum to the price before tax. Sales tax is that price times a
 * non-negative rate, and it is added to a non-negative additional tax. Total comes from the base
 * TotalObs.
 */
using DynamicData;
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice.Private {
    public sealed class PrivatePricingScheme : PricingScheme {

        /// <summary>
        /// Page count is fixed at zero for this scheme.
        /// </summary>
        public override IReadOnlyValueObservable<int> PageCount { get; } = ReadOnlyFacade(0);

        public SingularLineItem TranscriptAmountItem { get; }

        public SingularLineItem AttendanceFeesItem { get; }

        public override IObservableList<ILineItem> LineItems { get; }

        public override IReadOnlyValueObservable<Money> PriceBeforeTax { get; }

        public IValueObservable<decimal> SalesTaxRate { get; }

        public IReadOnlyValueObservable<Money> CalculatedSalesTax { get; }

        public IValueObservable<Money> AdditionalTax { get; }

        public override IReadOnlyValueObservable<Money> TotalTax { get; }

        public override IReadOnlyValueObservable<Money> Total { get; }

        public PrivatePricingScheme()
            : this(new SingularLineItem(), new SingularLineItem(), decimal.Zero, default(Money)) { }

        public PrivatePricingScheme (
            SingularLineItem transcriptAmountItem,
            SingularLineItem attendanceFeesItem,
            decimal salesTaxRate,
            Money additionalTax) {

            TranscriptAmountItem = transcriptAmountItem ?? throw new ArgumentNullException("transcriptAmountItem");
            AttendanceFeesItem = attendanceFeesItem ?? throw new ArgumentNullException("attendanceFeesItem");

            // Fixed two-item list: the SourceList is not kept, so no items can be added later.
            LineItems = new SourceList<ILineItem>()
                .With(TranscriptAmountItem, AttendanceFeesItem)
                .AsObservableList();

            PriceBeforeTax = Observable
                .CombineLatest(TranscriptAmountItem.Total, AttendanceFeesItem.Total, (t1, t2) => t1 + t2)
                .ToCached();

            // The coercer turns any negative rate into zero, so -0.05 is stored as 0; additional
            // tax below is clamped at zero the same way.
            SalesTaxRate = ObservableProperty(salesTaxRate, (prev, next) => next > decimal.Zero ? next : decimal.Zero);

            AdditionalTax = ObservableProperty(additionalTax, (prev, next) => next > new Money(0) ? next : new Money(0));

            // The rate is a fraction: a price of 200 at rate 0.08 gives 16, while a rate of 8
            // would give 1600.
            CalculatedSalesTax = Observable
                .CombineLatest(PriceBeforeTax, SalesTaxRate, (pbt, rate) => new Money((decimal)pbt * rate))
                .ToCached();

            TotalTax = Observable
                .CombineLatest(CalculatedSalesTax, AdditionalTax, (t1, t2) => t1 + t2)
                .ToCached();

            Total = TotalObs();
        }
    }
}
