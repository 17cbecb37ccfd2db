/*
 * Holds the mutable description and unit price shared by line items, leaving total and emptiness
 * to subclasses. Equality here looks only at description and unit price; subclasses layer their
 * own fields on top.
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
    public abstract class LineItemBase : ReactiveDomainModel, IMutableUnitPrice, IEquatable<LineItemBase>
    {
        public System.Reactive.IValueObservable<string> Description { get; }
        public System.Reactive.IValueObservable<Money> UnitPrice { get; }

        public abstract System.Reactive.IReadOnlyValueObservable<Money> Total { get; }

        public abstract System.Reactive.IReadOnlyValueObservable<bool> IsEmpty { get; }

        /// <summary>
        /// Starts with a null description and the default Money value.
        /// </summary>
        public LineItemBase() : this(null, default)
        { }

        public LineItemBase(string description, Money unitPrice)
        {
            Description = ObservableProperty(description);
            UnitPrice = ObservableProperty(unitPrice);
        }

        /// <summary>
        /// Derives emptiness as quantity equal to zero and caches the latest result, so a quantity
        /// of 3 gives false and 0 gives true; internal so subclasses in this assembly can share it.
        /// </summary>
        internal static System.Reactive.IReadOnlyValueObservable<bool> GetDefaultIsEmptyImplementation(System.Reactive.IReadOnlyValueObservable<int> quantity)
        {
            return quantity.Select((int q) => q == 0).ToCached();
        }


        public bool Equals(LineItemBase other)
        {
            if (!(other is null))
            {
                // String == is ordinal and case-sensitive, and two null descriptions count as
                // equal.
                if (Description.Value == other.Description.Value)
                {
                    return UnitPrice.Value == other.UnitPrice.Value;
                }
            }

            return false;
        }
        public override bool Equals(object obj) => Equals(obj as LineItemBase);

        public override int GetHashCode() => 0;


        public static bool operator ==(LineItemBase left, LineItemBase right) => EqualityComparer<LineItemBase>.Default.Equals(left, right);
        public static bool operator !=(LineItemBase left, LineItemBase right) => !(left == right);
    }
}
