/*
 * Prices a line item over an inclusive page range, with quantity and total derived reactively from
 * the two page ends and the unit price. The start and stop coercers clamp negative values to zero.
 * When one end crosses the other, its coercer pushes the other end along, so the range never
 * inverts. Equality adds both page ends to the base comparison.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>
    /// A line item priced per page over an inclusive page range: the quantity is the number of
    /// pages from start to stop. Pages are never negative, and moving one end past the other moves
    /// the other end along, as <see cref="PageRange.SetStart"/> and <see cref="PageRange.SetStop"/> do.
    /// </summary>
    public sealed class RangedLineItem : LineItemBase, ILineItem, IEquatable<RangedLineItem>
    {
        IReadOnlyValueObservable<string> ILineItem.Description => Description;
        IReadOnlyValueObservable<Money> ILineItem.UnitPrice => UnitPrice;

        public IValueObservable<int> PageStart { get; }
        public IValueObservable<int> PageStop { get; }
        public IReadOnlyValueObservable<int> Quantity { get; }
        public override IReadOnlyValueObservable<Money> Total { get; }
        public override IReadOnlyValueObservable<bool> IsEmpty { get; }

        /// <summary>
        /// The default item has no description, pages 0 to 0 and a default price.
        /// </summary>
        public RangedLineItem() : this(null, 0, 0, default)
        { }

        public RangedLineItem(string description, int pageStart, int pageStop, Money unitPrice) : base(description, unitPrice)
        {
            // Example: setting PageStart to 12 while PageStop is 10 first raises PageStop to 12,
            // which leaves a one-page range.
            PageStart = ObservableProperty(pageStart, (prev, next) =>
            {
                next = Math.Max(0, next);
                if (next > PageStop.Value)
                    PageStop.Value = next;
                return next;
            }, out var startCrossover);

            PageStop = ObservableProperty(pageStop, (prev, next) =>
            {
                next = Math.Max(0, next);
                if (next < PageStart.Value)
                    PageStart.Value = next;
                return next;
            }, out var stopCrossover);

            startCrossover.Dispose();
            stopCrossover.Dispose();

            // Quantity is zero, and no PageRange is built, whenever start exceeds stop.
            Quantity = PageStart.CombineLatest(PageStop, (start, stop) => start <= stop ? new PageRange(start, stop).Pages : 0).ToCached();
            // Example: 2.50 times 5 pages gives 12.50, and Money rounds the product to the cent.
            Total = UnitPrice.CombineLatest(Quantity, (p, q) => p * q).ToCached();
            IsEmpty = GetDefaultIsEmptyImplementation(Quantity);
        }

        public bool Equals(RangedLineItem other)
            => !(other is null) && base.Equals(other) && PageStart.Value == other.PageStart.Value && PageStop.Value == other.PageStop.Value;

        public override bool Equals(object obj) => Equals(obj as RangedLineItem);

        /// <summary>
        /// A constant hash stays consistent with Equals even though the compared page ends can
        /// change after the item is put in a set.
        /// </summary>
        public override int GetHashCode() => 0;

        public static bool operator ==(RangedLineItem left, RangedLineItem right) => EqualityComparer<RangedLineItem>.Default.Equals(left, right);
        public static bool operator !=(RangedLineItem left, RangedLineItem right) => !(left == right);
    }
}
