/*
 * Depreciation entry for an asset, built on ReactiveDomainModel, that holds one writable
 * observable per field: entry and acquired dates, year, description, cost, prior depreciation,
 * method, rate and amount.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;


namespace ZALDERIX.Domain.Models.Assets
{
    public class DepreciationItem : ReactiveDomainModel
    {

        public IValueObservable<System.DateTime> EntryDate { get; }
        public IValueObservable<int> Year { get; }
        public IValueObservable<string> PropertyDescription { get; }
        public IValueObservable<System.DateTime> AcquiredDate { get; }
        public IValueObservable<decimal> Cost { get; }
        public IValueObservable<decimal> PreviousDepreciation { get; }
        public IValueObservable<string> Method { get; }
        public IValueObservable<decimal> Rate { get; }
        public IValueObservable<decimal> Amount { get; }

        /// <summary>
        /// The constructor takes no arguments and sets none of the observable properties.
        /// </summary>
        public DepreciationItem()
        {
        }
    }
}
