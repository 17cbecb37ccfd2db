/*
 * A line item with an editable quantity whose total is unit price times quantity and which is
 * empty at quantity zero. Equality adds quantity to the description and unit price compared by
 * LineItemBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public class PluralLineItem : LineItemBase, ILineItem, IEquatable<PluralLineItem>
    {
        System.Reactive.IReadOnlyValueObservable<string> ILineItem.Description => Description;
        System.Reactive.IReadOnlyValueObservable<Money> ILineItem.UnitPrice => UnitPrice;
        System.Reactive.IReadOnlyValueObservable<int> ILineItem.Quantity => Quantity;


        public System.Reactive.IValueObservable<int> Quantity { get; }
        public override System.Reactive.IReadOnlyValueObservable<Money> Total { get; }
        public override System.Reactive.IReadOnlyValueObservable<bool> IsEmpty { get; }

        /// <summary>
        /// Starts with no description, the default unit price and quantity zero, so the item begins
        /// empty.
        /// </summary>
        public PluralLineItem() : this(null, default, default)
        { }


        public PluralLineItem(string description, Money unitPrice, int quantity) : base(description, unitPrice)
        {
            Quantity = ObservableProperty(quantity);

            // Any negative quantity is reset to zero at once; setting -3 leaves 0, and the reset
            // value passes the filter without looping.
            Quantity.Where(q => q < 0).Subscribe(_ => Quantity.Value = 0);
            // Recomputes whenever either price or quantity changes and caches the latest product,
            // so 2.50 with quantity 4 gives 10.00.
            Total = UnitPrice.CombineLatest(Quantity, (p, q) => (p * q)).ToCached();
            IsEmpty = GetDefaultIsEmptyImplementation(Quantity);
        }

        public bool Equals(PluralLineItem other)
        {
            if (!(other is null))
            {
                // The base check covers description and unit price; quantity is compared only once
                // those match.
                if (base.Equals(other))
                {
                    return Quantity.Value == other.Quantity.Value;
                }
            }

            return false;
        }
        public override bool Equals(object obj) => Equals(obj as PluralLineItem);

        public override int GetHashCode() => 0;


        public static bool operator ==(PluralLineItem left, PluralLineItem right) => EqualityComparer<PluralLineItem>.Default.Equals(left, right);
        public static bool operator !=(PluralLineItem left, PluralLineItem right) => !(left == right);
    }
}
