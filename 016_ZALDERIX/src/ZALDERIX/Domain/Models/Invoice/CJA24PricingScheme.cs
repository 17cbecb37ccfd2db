/*
 * Prices a voucher from three page-price lines and one miscellaneous charge. Only the
 * original-copy line is apportioned, using the fraction from the pricing authorization. The other
 * two lines bill their full totals. The page-category total and the miscellaneous total are added
 * to give the pre-tax price. Tax is fixed at zero, and the line items of both parts are merged
 * into one observable list.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class CJA24PricingScheme : PricingScheme
    {
        public PagePriceCategory<ApportionedLineItem<RangedLineItem>> PagePrices { get; }

        public SingularLineItem MiscellaneousCharge { get; }

        public CJA24PricingAuthorization PricingAuthorization { get; }

        public override IReadOnlyValueObservable<int> PageCount => PagePrices.Count;

        public override IReadOnlyValueObservable<Money> Total { get; }

        public override IObservableList<ILineItem> LineItems { get; }

        public override IReadOnlyValueObservable<Money> PriceBeforeTax { get; }

        public override IReadOnlyValueObservable<Money> TotalTax { get; }

        public CJA24PricingScheme() : this(new RangedLineItem(), new RangedLineItem(), new RangedLineItem(),
            new SingularLineItem(), new CJA24PricingAuthorization())
        {
        }

        /// <summary>
        /// All five arguments are required. A null in any of them throws ArgumentNullException
        /// before any derived value is built.
        /// </summary>
        public CJA24PricingScheme(
            RangedLineItem originalCopy,
            RangedLineItem firstCopy,
            RangedLineItem additionalCopy,
            SingularLineItem miscellaneousCharge,
            CJA24PricingAuthorization pricingAuthorization)
        {
            if (originalCopy == null)
            {
                throw new ArgumentNullException(nameof(originalCopy));
            }

            if (firstCopy == null)
            {
                throw new ArgumentNullException(nameof(firstCopy));
            }

            if (additionalCopy == null)
            {
                throw new ArgumentNullException(nameof(additionalCopy));
            }

            MiscellaneousCharge = miscellaneousCharge ?? throw new ArgumentNullException(nameof(miscellaneousCharge));
            PricingAuthorization = pricingAuthorization ??
                                   throw new ArgumentNullException(nameof(pricingAuthorization));

            // Use apportionment for original copy only
            var paOrig = new ApportionedLineItem<RangedLineItem>(originalCopy,
                PricingAuthorization.ApportionmentAuthorization.Apportionment);
            // These use the zero-apportionment constructor, so their totals equal the wrapped
            // ranged items' totals.
            var paFirst = new ApportionedLineItem<RangedLineItem>(firstCopy);
            var paAdditional = new ApportionedLineItem<RangedLineItem>(additionalCopy);
            PagePrices = new PagePriceCategory<ApportionedLineItem<RangedLineItem>>(string.Empty, paOrig, paFirst,
                paAdditional);

            // CombineLatest emits once both totals have a value and again on each change, and the
            // latest pair is summed. For example, a page total of 80 plus a miscellaneous charge
            // of 5 gives 85.
            PriceBeforeTax = Observable
                .CombineLatest(PagePrices.Total, MiscellaneousCharge.Total)
                .Select(totals => totals.Sum())
                .ToCached();
            // Tax is a constant zero for this scheme.
            TotalTax = ReadOnlyFacade(Money.Zero);
            Total = TotalObs();

            // Changes from the page category's line list are merged with a separate source list
            // built with the miscellaneous charge, so consumers see the page lines and that charge
            // in one list.
            LineItems = Observable.Merge(
                PagePrices.LineItems.Connect(),
                new SourceList<ILineItem>(null).With(MiscellaneousCharge).Connect()
            ).AsObservableList();
        }
    }
}
