/*
 * Groups seven page price categories, from ordinary to realtime, into one unit that reports their
 * combined page count and total price. The categories are exposed both as composite items and as
 * plain line items, in a fixed order set at construction. SetRates and ClearRates pass rate
 * changes on to every category, so callers update all seven with one call.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using ZALDERIX.Domain.Models.TranscriptRate;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {
    /// <summary>
    /// Holds no state of its own beyond the seven categories; every aggregate below is derived from
    /// them.
    /// </summary>
    public sealed class StandardPagePriceGroup {

        public PagePriceCategory<PluralLineItem> OrdinaryPagePrices { get; }

        public PagePriceCategory<PluralLineItem> Day14PagePrices { get; }

        public PagePriceCategory<PluralLineItem> ExpeditedPagePrices { get; }

        public PagePriceCategory<PluralLineItem> Day3PagePrices { get; }

        public PagePriceCategory<PluralLineItem> DailyPagePrices { get; }

        public PagePriceCategory<PluralLineItem> HourlyPagePrices { get; }

        public PagePriceCategory<PluralLineItem> RealtimePagePrices { get; }

        public IReadOnlyValueObservable<int> PageCount { get; }

        public IReadOnlyValueObservable<Money> Total { get; }

        public IObservableList<ILineItem> LineItems { get; }

        public IObservableList<CompositeLineItem> CategoryItems { get; }

        /// <summary>
        /// The default group gives each of the seven slots its own empty category.
        /// </summary>
        public StandardPagePriceGroup() 
            : this (CreateEmptyCategory(),
                    CreateEmptyCategory(),
                    CreateEmptyCategory(),
                    CreateEmptyCategory(),
                    CreateEmptyCategory(),
                    CreateEmptyCategory(),
                    CreateEmptyCategory()) { }

        /// <summary>
        /// Returns a fresh instance on each call, so no two slots share a category; the name is
        /// null and all three line items are new.
        /// </summary>
        static PagePriceCategory<PluralLineItem> CreateEmptyCategory() {
            return new PagePriceCategory<PluralLineItem>(default(string), new PluralLineItem(), new PluralLineItem(), new PluralLineItem());
        }

        public StandardPagePriceGroup(
                PagePriceCategory<PluralLineItem> ordinaryPagePrices,
                PagePriceCategory<PluralLineItem> day14PagePrices,
                PagePriceCategory<PluralLineItem> expeditedPagePrices,
                PagePriceCategory<PluralLineItem> day3PagePrices,
                PagePriceCategory<PluralLineItem> dailyPagePrices,
                PagePriceCategory<PluralLineItem> hourlyPagePrices,
                PagePriceCategory<PluralLineItem> realtimePagePrices) {

            OrdinaryPagePrices = ordinaryPagePrices ?? throw new ArgumentNullException(nameof(ordinaryPagePrices));
            Day14PagePrices = day14PagePrices ?? throw new ArgumentNullException(nameof(day14PagePrices));
            ExpeditedPagePrices = expeditedPagePrices ?? throw new ArgumentNullException(nameof(expeditedPagePrices));
            Day3PagePrices = day3PagePrices ?? throw new ArgumentNullException(nameof(day3PagePrices));
            DailyPagePrices = dailyPagePrices ?? throw new ArgumentNullException(nameof(dailyPagePrices));
            HourlyPagePrices = hourlyPagePrices ?? throw new ArgumentNullException(nameof(hourlyPagePrices));
            RealtimePagePrices = realtimePagePrices ?? throw new ArgumentNullException(nameof(realtimePagePrices));

            // The SourceList is not held anywhere, so the seven categories stay fixed for the
            // group's lifetime; each is added as a CompositeLineItem.
            CategoryItems = new SourceList<CompositeLineItem>()
                .With(
                        OrdinaryPagePrices,
                        Day14PagePrices,
                        ExpeditedPagePrices,
                        Day3PagePrices,
                        DailyPagePrices,
                        HourlyPagePrices,
                        RealtimePagePrices)
                .AsObservableList();

            // Holds the same seven items in the same order, cast to ILineItem for callers that
            // need the plain line item interface.
            LineItems = CategoryItems.Connect()
                .Cast(x => (ILineItem)x)
                .AsObservableList();

            var pageCounts = new IObservable<int>[] {
                OrdinaryPagePrices.Count,
                Day14PagePrices.Count,
                ExpeditedPagePrices.Count,
                Day3PagePrices.Count,
                DailyPagePrices.Count,
                HourlyPagePrices.Count,
                RealtimePagePrices.Count
            };

            // CombineLatest emits only after all seven counts have produced a value, and then on
            // every change; for example, ordinary 40, daily 12 and the rest 0 give 52.
            PageCount = Observable
                .CombineLatest(pageCounts)
                .Select(counts => counts.Sum())
                .ToCached();

            var priceObservables = new IObservable<Money>[] {
                OrdinaryPagePrices.Total,
                Day14PagePrices.Total,
                ExpeditedPagePrices.Total,
                Day3PagePrices.Total,
                DailyPagePrices.Total,
                HourlyPagePrices.Total,
                RealtimePagePrices.Total
            };

            // Totals are summed the same way; for example, 120, 30 and five zeros give 150.
            Total = Observable.CombineLatest(priceObservables)
                .Select(prices => prices.Sum())
                .ToCached();
        }

        /// <summary>
        /// A null group throws before any category changes. Each category then takes the rate with
        /// the matching name, in order, so a failure partway leaves the earlier categories already
        /// updated.
        /// </summary>
        public void SetRates(TranscriptRateGroup rates) {

            if (rates == null)
                throw new ArgumentNullException(nameof(rates));

            OrdinaryPagePrices.SetRates(rates.Ordinary);
            Day14PagePrices.SetRates(rates.Day14);
            ExpeditedPagePrices.SetRates(rates.Expedited);
            Day3PagePrices.SetRates(rates.Day3);
            DailyPagePrices.SetRates(rates.Daily);
            HourlyPagePrices.SetRates(rates.Hourly);
            RealtimePagePrices.SetRates(rates.Realtime);
        }

        /// <summary>
        /// Clears rates on all seven categories, in the same order as SetRates.
        /// </summary>
        public void ClearRates() {

            OrdinaryPagePrices.ClearRates();
            Day14PagePrices.ClearRates();
            ExpeditedPagePrices.ClearRates();
            Day3PagePrices.ClearRates();
            DailyPagePrices.ClearRates();
            HourlyPagePrices.ClearRates();
            RealtimePagePrices.ClearRates();
        }
    }
}
