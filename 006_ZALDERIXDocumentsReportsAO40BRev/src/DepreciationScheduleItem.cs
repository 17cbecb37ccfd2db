/*
 * Holds one reported piece of depreciable property, with its text fields, acquisition date,
 * amounts and life or rate. The constructor trims the two text fields and rejects null for them.
 * It also turns the three decimal amounts into Money, so callers pass plain decimals.
 * DepreciationSchedule sorts these items by date, description and this year's depreciation, sums
 * their amounts, and compares lists of them through this type's Equals, which covers every field,
 * as the hash does.
 */
using System;
using System.Collections.Generic;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain
{
    /// <summary>
    ///     An individual depreciation schedule item reported.
    /// </summary>
    public sealed class DepreciationScheduleItem : IEquatable<DepreciationScheduleItem>
    {
        /// <summary>
        ///     Gets description, as fully as practicable, of each piece of property of
        ///     which a taxpayer was the owner, including the portion of the year it
        ///     was held.
        /// </summary>
        public string Description { get; }

        /// <summary>
        ///     Gets date acquired.
        /// </summary>
        public DateOnly DateAcquired { get; }

        /// <summary>
        ///     Gets cost or other basis.
        /// </summary>
        public Money CostOrOtherBasis { get; }

        /// <summary>
        ///     Gets previous depreciation, if any.
        /// </summary>
        public Money PreviousDepreciation { get; }

        /// <summary>
        ///     Gets the method of computation.
        /// </summary>
        public string MethodOfComputation { get; }

        /// <summary>
        ///     Gets the life or rate, in years.
        ///     It is a nonnegative number of which the integer part
        ///     designates the years and the fractional part
        ///     designates the (parts of) year.
        /// </summary>
        public decimal LifeOrRate { get; }

        /// <summary>
        ///     Gets depreciation for this year.
        /// </summary>
        public Money DepreciationForThisYear { get; }

        /// <summary>
        ///     Initializes a new instance
        ///     of the <see cref="DepreciationScheduleItem" /> class.
        /// </summary>
        /// <param name="description">
        ///     Description.
        /// </param>
        /// <param name="dateAcquired">
        ///     Date acquired.
        /// </param>
        /// <param name="costOrOtherBasis">
        ///     Cost or other basis.
        /// </param>
        /// <param name="previousDepreciation">
        ///     Previous depreciation.
        /// </param>
        /// <param name="methodOfComputation">
        ///     Method of computation.
        /// </param>
        /// <param name="lifeOrRate">
        ///     Life or rate, in years.
        /// </param>
        /// <param name="depreciationForThisYear">
        ///     Depreciation for this year.
        /// </param>
        public DepreciationScheduleItem(string description,
                                        DateOnly dateAcquired,
                                        decimal costOrOtherBasis,
                                        decimal previousDepreciation,
                                        string methodOfComputation,
                                        decimal lifeOrRate,
                                        decimal depreciationForThisYear)
        {
            // Trimming before the value is stored means " Truck " and "Truck" give equal items
            // that sort together; null throws, while whitespace-only text is kept as an empty
            // string.
            Description = description?.Trim() ?? throw new ArgumentNullException(nameof(description));
            DateAcquired = dateAcquired;
            // Amounts arrive as decimals and go through Money.FromDecimal, so every amount is
            // held, summed and compared as Money.
            CostOrOtherBasis = Money.FromDecimal(costOrOtherBasis);
            PreviousDepreciation = Money.FromDecimal(previousDepreciation);
            // The method follows the same trim-and-reject rule as the description, so equality on
            // it ignores surrounding spaces.
            MethodOfComputation = methodOfComputation?.Trim() ?? throw new ArgumentNullException(nameof(methodOfComputation));
            LifeOrRate = lifeOrRate;
            DepreciationForThisYear = Money.FromDecimal(depreciationForThisYear);
        }

        #region Object value semantics

        public bool Equals(DepreciationScheduleItem other)
        {
            // Description is tested first with ordinal, case-sensitive string equality and
            // short-circuits the rest. The remaining six comparisons are built as a tuple, and all
            // of them are evaluated before being tested. Decimal equality ignores trailing zeros,
            // so a life of 5.0 matches 5.
            return other is DepreciationScheduleItem item &&
                   Description == item.Description &&
                   (DateAcquired.Equals(item.DateAcquired),
                    CostOrOtherBasis == item.CostOrOtherBasis,
                    PreviousDepreciation == item.PreviousDepreciation,
                    MethodOfComputation == item.MethodOfComputation,
                    LifeOrRate == item.LifeOrRate,
                    DepreciationForThisYear == item.DepreciationForThisYear)
                   is var (e1, e2, e3, e4, e5, e6) &&
                   e1 && e2 && e3 && e4 && e5 && e6;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DepreciationScheduleItem);
        }

        public override int GetHashCode()
        {
            // Every field that Equals compares feeds the multiply-and-add hash, so equal items
            // hash alike; decimal hashing also treats 5.0 and 5 the same. Both strings are
            // non-null after construction, and unchecked lets the products wrap.
            unchecked
            {
                var hashCode = -424889262;

                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Description);
                hashCode = hashCode * -1521134295 + DateAcquired.GetHashCode();
                hashCode = hashCode * -1521134295 + CostOrOtherBasis.GetHashCode();
                hashCode = hashCode * -1521134295 + PreviousDepreciation.GetHashCode();
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(MethodOfComputation);
                hashCode = hashCode * -1521134295 + LifeOrRate.GetHashCode();
                hashCode = hashCode * -1521134295 + DepreciationForThisYear.GetHashCode();

                return hashCode;
            }
        }

        public static bool operator ==(DepreciationScheduleItem left, DepreciationScheduleItem right)
        {
            // Two nulls are equal and a single null is not; otherwise
            // Equals(DepreciationScheduleItem) decides.
            return EqualityComparer<DepreciationScheduleItem>.Default.Equals(left, right);
        }

        public static bool operator !=(DepreciationScheduleItem left, DepreciationScheduleItem right)
        {
            return !(left == right);
        }

        #endregion

        public override string ToString()
        {
            // Gives the date in year-month-day form, the quoted description, and this year's
            // depreciation formatted with the 0.00 pattern, as a short label for one item.
            return $"{DateAcquired:yyyy-MM-dd} '{Description}' {DepreciationForThisYear:0.00}";
        }
    }
}
