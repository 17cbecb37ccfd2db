/*
 * Builds a chain of cached observables that prices an invoice. Page totals and a miscellaneous
 * charge are added, then the late delivery discount is subtracted. Sales tax is that amount times
 * the rate, and total tax is sales tax plus the additional tax. Each stage combines the stage
 * before it, so the constructor has to assign them in this order. Line items merge the page lines
 * with the miscellaneous charge.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;

namespace ZALDERIX.Domain.Models.Invoice {
	public sealed class AO44PricingScheme : PricingScheme, ILateDeliveryDiscount {
		public StandardPagePriceGroup PagePrices { get; }
		public override IReadOnlyValueObservable<int> PageCount => PagePrices.PageCount;
		public SingularLineItem MiscellaneousCharge { get; }
		public IReadOnlyValueObservable<Money> PriceBeforeDiscount { get; }
		public SingularLineItem LateDeliveryDiscount { get; }
		public IValueObservable<Money> AdditionalTax { get; }
		public override IReadOnlyValueObservable<Money> PriceBeforeTax { get; }
		public IValueObservable<decimal> SalesTaxRate { get; }
		public IReadOnlyValueObservable<Money> SalesTax { get; }
		public override IReadOnlyValueObservable<Money> Total { get; }
		public override IObservableList<ILineItem> LineItems { get; }
		public override IReadOnlyValueObservable<Money> TotalTax { get; }
		/// <summary>
		/// Starts with empty page prices, an empty charge, a zero discount, zero additional tax and
		/// a zero tax rate.
		/// </summary>
		public AO44PricingScheme() : this(new StandardPagePriceGroup(), new SingularLineItem(), default(Money), default(Money), decimal.Zero) { }
		public AO44PricingScheme(StandardPagePriceGroup pagePrices, SingularLineItem miscellaneousCharge, Money lateDeliveryDiscount, Money additionalTax, decimal salesTaxRate) {
			MiscellaneousCharge = miscellaneousCharge ?? throw new ArgumentNullException(nameof(miscellaneousCharge));
			PagePrices = pagePrices ?? throw new ArgumentNullException(nameof(pagePrices));
			// CombineLatest waits until both totals have emitted, then adds each pair, e.g. pages
			// 120 plus charge 30 gives 150.
			PriceBeforeDiscount = Observable
				.CombineLatest(PagePrices.Total, MiscellaneousCharge.Total)
				.Select(totals => totals.Sum())
				.ToCached()
			;
			LateDeliveryDiscount = new SingularLineItem("Late delivery discount", lateDeliveryDiscount);
			AdditionalTax = ObservableProperty(additionalTax);
			SalesTaxRate = ObservableProperty(salesTaxRate);
			PriceBeforeTax = Observable
				.CombineLatest(
					PriceBeforeDiscount,
					LateDeliveryDiscount.Total,
					(beforeDiscount, lateDelivery) => beforeDiscount - lateDelivery
				)
				.ToCached()
			;
			// The Money amount is cast to decimal and multiplied by the rate, e.g. 100 at 0.08
			// gives 8.
			SalesTax = Observable
				.CombineLatest(
					PriceBeforeTax,
					SalesTaxRate,
					(beforeTax, taxRate) => new Money((decimal) beforeTax * taxRate)
				)
				.ToCached()
			;
			TotalTax = Observable
				.CombineLatest(SalesTax, AdditionalTax).Select(taxes => taxes.Sum())
				.ToCached()
			;
			Total = TotalObs();
			LineItems = PagePrices.LineItems.Connect().Merge(new SourceList<ILineItem>().With(MiscellaneousCharge).Connect()).AsObservableList();
		}
	}

}
