/*
 * Defines a line item built from child line items: subclasses supply the combined unit price, the
 * child list and emptiness, and the base fixes the quantity at one. Value equality compares
 * description, unit price and the children in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using DynamicData;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public abstract class CompositeLineItem : ReactiveDomainModel, ILineItem, IEquatable<CompositeLineItem>
    {
        System.Reactive.IReadOnlyValueObservable<string> ILineItem.Description => Description;
        System.Reactive.IReadOnlyValueObservable<Money> ILineItem.UnitPrice => UnitPrice;
        public System.Reactive.IReadOnlyValueObservable<int> Quantity { get; }
        /// <summary>
        /// Quantity is always one, so the total is the very same observable as the unit price
        /// rather than a computed product.
        /// </summary>
        public System.Reactive.IReadOnlyValueObservable<Money> Total => UnitPrice;

        public System.Reactive.IValueObservable<string> Description { get; }
        public abstract System.Reactive.IReadOnlyValueObservable<Money> UnitPrice { get; }
        public abstract IObservableList<ILineItem> LineItems { get; }
        public abstract System.Reactive.IReadOnlyValueObservable<bool> IsEmpty { get; }

        public CompositeLineItem(string description)
        {
            // Unlike LineItemBase, the description here is passed through Coercers.TrimString.
            Description = ObservableProperty(description, Coercers.TrimString);
            Quantity = ObservableProperty(1);
        }

        public bool Equals(CompositeLineItem other)
        {
            if (!(other is null))
            {
                if (Description.Value == other.Description.Value &&
                    UnitPrice.Value == other.UnitPrice.Value)
                {
                    // SequenceEqual uses each child's Equals, so children must match pairwise in
                    // the same order; equal children in a different order compare unequal.
                    return LineItems.Items.SequenceEqual(other.LineItems.Items);
                }
            }

            return false;
        }
        public override bool Equals(object obj) => Equals(obj as CompositeLineItem);

        /// <summary>
        /// Every instance hashes to zero, so hash-based collections fall back on Equals for every
        /// lookup.
        /// </summary>
        public override int GetHashCode() => 0;


        public static bool operator ==(CompositeLineItem left, CompositeLineItem right) => EqualityComparer<CompositeLineItem>.Default.Equals(left, right);
        public static bool operator !=(CompositeLineItem left, CompositeLineItem right) => !(left == right);
    }
}
