/*
 * A line item sold once: quantity is fixed at one, the total is the unit price itself, and the
 * item is empty when its price equals zero. Equality relies wholly on description and unit price
 * because quantity cannot differ.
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
    public class SingularLineItem : LineItemBase, ILineItem, IEquatable<SingularLineItem>
    {
        System.Reactive.IReadOnlyValueObservable<string> ILineItem.Description => Description;
        System.Reactive.IReadOnlyValueObservable<Money> ILineItem.UnitPrice => UnitPrice;

        public System.Reactive.IReadOnlyValueObservable<int> Quantity { get; }
        public override System.Reactive.IReadOnlyValueObservable<Money> Total { get; }
        public override System.Reactive.IReadOnlyValueObservable<bool> IsEmpty { get; }


        public SingularLineItem() : this(null, default)
        { }


        public SingularLineItem(string description, Money unitPrice) : base(description, unitPrice)
        {
            Quantity = ObservableProperty(1);
            // Total is the same observable as UnitPrice, so a price change shows up in the total
            // without a separate calculation.
            Total = UnitPrice;
            // Emptiness follows the price rather than quantity, because quantity here never
            // changes from one.
            IsEmpty = UnitPrice.Select(up => up == (Money)0).ToCached();
        }

        public bool Equals(SingularLineItem other)
        {
            if (!(other is null))
            {
                return base.Equals(other);
            }

            return false;
        }
        public override bool Equals(object obj) => Equals(obj as SingularLineItem);

        public override int GetHashCode() => 0;


        public static bool operator ==(SingularLineItem left, SingularLineItem right) => EqualityComparer<SingularLineItem>.Default.Equals(left, right);
        public static bool operator !=(SingularLineItem left, SingularLineItem right) => !(left == right);


        public override string ToString()
        {
            // Shows the type tag, the description in single quotes, then the total with two
            // required and one optional decimal place.
            return $"(SingularLineItem) '{Description.Value}' {Total.Value:0.00#}";
        }
    }
}
