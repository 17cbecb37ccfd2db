/*
 * Holds one dated, described expense entry with separate official and private amounts, from which
 * the total is derived. The description is trimmed and must not be null, and equality compares the
 * four stored values.
 */
using System;
using System.Collections.Generic;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain
{
    public sealed class ItemizedExpenseScheduleItem : IEquatable<ItemizedExpenseScheduleItem>
    {
        public DateOnly Date { get; }
        public string Description { get; }

        public Money OfficialAmount { get; }
        public Money PrivateAmount { get; }

        public Money TotalAmount =>
            OfficialAmount + PrivateAmount;

        public ItemizedExpenseScheduleItem(DateOnly date, string description, decimal officialAmount, decimal privateAmount)
        {
            Date = date;
            // A null description throws; any other description is stored without its outer
            // whitespace.
            Description = description?.Trim() ?? throw new ArgumentNullException(nameof(description));

            // The caller passes plain decimals, and both are turned into Money here.
            OfficialAmount = Money.FromDecimal(officialAmount);
            PrivateAmount = Money.FromDecimal(privateAmount);
        }

        /// <summary>
        /// TotalAmount is left out because it follows from the two amounts. A null other gives
        /// false.
        /// </summary>
        public bool Equals(ItemizedExpenseScheduleItem other) =>
            !(other is null) &&
                   Date.Equals(other.Date) &&
                   Description == other.Description &&
                   OfficialAmount == other.OfficialAmount &&
                   PrivateAmount == other.PrivateAmount;

        public override bool Equals(object obj) =>
            Equals(obj as ItemizedExpenseScheduleItem);

        /// <summary>
        /// Folds in the same four fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 2097016870;
            hashCode = hashCode * -1521134295 + Date.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Description);
            hashCode = hashCode * -1521134295 + OfficialAmount.GetHashCode();
            hashCode = hashCode * -1521134295 + PrivateAmount.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// The ! marks have no effect at run time; the comparer handles null operands itself.
        /// </summary>
        public static bool operator ==(ItemizedExpenseScheduleItem left, ItemizedExpenseScheduleItem right) =>
            EqualityComparer<ItemizedExpenseScheduleItem>.Default.Equals(left!, right!);
        public static bool operator !=(ItemizedExpenseScheduleItem left, ItemizedExpenseScheduleItem right) =>
            !(left == right);

        /// <summary>
        /// Shows each amount with the 0.00 format.
        /// </summary>
        public override string ToString() =>
            $"{Date} '{Description}' Official: {OfficialAmount:0.00} Private: {PrivateAmount:0.00} Total: {TotalAmount:0.00}";
    }
}
