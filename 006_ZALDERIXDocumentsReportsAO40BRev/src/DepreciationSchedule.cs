/*
 * Sorts the given depreciation items by date acquired, then description, then this year's
 * depreciation, and keeps them as a read-only list. One pass over that list sums cost or other
 * basis, previous depreciation and this year's depreciation into the three totals. The
 * parameterless constructor calls the main one with no items, so every total starts at zero.
 * Equality compares the sorted items and the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain
{
    /// <summary>
    ///     Deductions for depreciation.
    /// </summary>
    public sealed class DepreciationSchedule : IEquatable<DepreciationSchedule>
    {
        /// <summary>
        ///     Gets read-only list of depreciation schedule items.
        /// </summary>
        public IReadOnlyList<DepreciationScheduleItem> Items { get; }

        /// <summary>
        ///     Gets total cost or other basis of all depreciation schedule items.
        /// </summary>
        public Money TotalCostOrOtherBasis { get; }

        /// <summary>
        ///     Gets total previous depreciation of all depreciation schedule items.
        /// </summary>
        public Money TotalPreviousDepreciation { get; }

        /// <summary>
        ///     Gets total depreciation for this year of all depreciation schedule items.
        /// </summary>
        public Money TotalDepreciationForThisYear { get; }

        /// <summary>
        ///     Initializes a new instance
        ///     of the <see cref="DepreciationSchedule" /> class.
        /// </summary>
        /// <param name="items">
        ///     Depreciation schedule items.
        /// </param>
        public DepreciationSchedule(IEnumerable<DepreciationScheduleItem> items)
        {
            // The elements must be non-null as well, since the key selectors below read their
            // members.
            if (items is null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            // Sorting makes the order independent of the input, so schedules built from the same
            // items in any order compare equal; OrderBy is stable, so only items tied on all three
            // keys keep their input order. The totals are then folded from Money.Zero, so an empty
            // list gives three zero totals, and items costing 1,000 and 500 give a total cost of
            // 1,500.
            Items = items.OrderBy(di => di.DateAcquired)
                         .ThenBy(di => di.Description)
                         .ThenBy(di => di.DepreciationForThisYear)
                         .ToList()
                         .AsReadOnly();

            (Money TotalCostOrOtherBasis, Money TotalPreviousDepreciation, Money TotalDepreciationForThisYear)
                totals = Items.Aggregate((Money.Zero, Money.Zero, Money.Zero),
                                         (acc, next) => (acc.Item1 + next.CostOrOtherBasis,
                                                         acc.Item2 + next.PreviousDepreciation,
                                                         acc.Item3 + next.DepreciationForThisYear));

            (TotalCostOrOtherBasis, TotalPreviousDepreciation, TotalDepreciationForThisYear) =
                totals;
        }

        /// <summary>
        ///     Initializes a new instance
        ///     of the <see cref="DepreciationSchedule" /> class
        ///     having no items.
        /// </summary>
        public DepreciationSchedule()
            : this(Enumerable.Empty<DepreciationScheduleItem>())
        { }

        #region Object value semantics

        public bool Equals(DepreciationSchedule other)
        {
            // The items are compared as a multiset using the item's own Equals, so items tied on
            // all sort keys may sit in any order; the totals are compared too, although they
            // follow from the items.
            return other is DepreciationSchedule schedule &&
                   (Items.Count == schedule.Items.Count &&
                    Items.All(i => Items.Count(x => x.Equals(i)) == schedule.Items.Count(x => x.Equals(i))),
                    TotalCostOrOtherBasis == schedule.TotalCostOrOtherBasis,
                    TotalPreviousDepreciation == schedule.TotalPreviousDepreciation,
                    TotalDepreciationForThisYear == schedule.TotalDepreciationForThisYear)
                   is var (e1, e2, e3, e4) &&
                   e1 && e2 && e3 && e4;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DepreciationSchedule);
        }

        public override int GetHashCode()
        {
            // The hash leaves Items out but uses the totals, which equal schedules always share,
            // so equal schedules still hash alike; unchecked lets the products wrap.
            unchecked
            {
                var hashCode = 1396789263;

                hashCode = hashCode * -1521134295 + TotalCostOrOtherBasis.GetHashCode();
                hashCode = hashCode * -1521134295 + TotalPreviousDepreciation.GetHashCode();
                hashCode = hashCode * -1521134295 + TotalDepreciationForThisYear.GetHashCode();

                return hashCode;
            }
        }

        public static bool operator ==(DepreciationSchedule left, DepreciationSchedule right)
        {
            // Two nulls are equal and a single null is not; otherwise Equals(DepreciationSchedule)
            // decides.
            return EqualityComparer<DepreciationSchedule>.Default.Equals(left, right);
        }

        public static bool operator !=(DepreciationSchedule left, DepreciationSchedule right)
        {
            return !(left == right);
        }

        #endregion

        public override string ToString()
        {
            // Shows the item count and the three totals, each formatted with the 0.00 pattern.
            return $"{Items.Count} item(s). " +
                   $"Total cost or other basis {TotalCostOrOtherBasis:0.00}. " +
                   $"Total previous depreciation {TotalPreviousDepreciation:0.00}. " +
                   $"Total depreciation for this year {TotalDepreciationForThisYear:0.00}.";
        }
    }
}
