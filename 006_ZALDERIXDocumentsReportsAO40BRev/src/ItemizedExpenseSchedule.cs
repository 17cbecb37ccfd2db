/*
 * Keeps a sorted, read-only list of itemized expense entries and adds up their official and
 * private amounts once, when the schedule is built. Because sorting makes the stored order
 * independent of the input order, two schedules built from the same entries in any order compare
 * equal.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain
{
    public sealed class ItemizedExpenseSchedule : IEquatable<ItemizedExpenseSchedule>
    {
        public IReadOnlyList<ItemizedExpenseScheduleItem> Items { get; }

        public Money TotalOfficialAmount { get; }
        public Money TotalPrivateAmount { get; }

        public Money GrandTotal =>
            TotalOfficialAmount + TotalPrivateAmount;

        public ItemizedExpenseSchedule(IEnumerable<ItemizedExpenseScheduleItem> items)
        {
            if (items is null) { throw new ArgumentNullException(nameof(items)); }

            // Sorts by date, then description, then the amounts, and takes a read-only copy. The
            // sort makes SequenceEqual in Equals independent of the order the caller used; later
            // changes to the source sequence do not affect Items.
            Items = items.OrderBy(ei => ei.Date)
                .ThenBy(ei => ei.Description)
                .ThenBy(ei => ei.OfficialAmount)
                .ThenBy(ei => ei.PrivateAmount)
                .ThenBy(ei => ei.TotalAmount)
                .ToList()
                .AsReadOnly();

            (TotalOfficialAmount, TotalPrivateAmount) = Items
                .Aggregate((Money.Zero, Money.Zero), (acc, next) =>
                    (acc.Item1 + next.OfficialAmount, acc.Item2 + next.PrivateAmount));
        }

        /// <summary>
        /// Creates a schedule with no entries and zero totals.
        /// </summary>
        public ItemizedExpenseSchedule()
            : this(Enumerable.Empty<ItemizedExpenseScheduleItem>()){ }

        /// <summary>
        /// Compares entries in their sorted order, then the totals. A null other gives false.
        /// </summary>
        public bool Equals(ItemizedExpenseSchedule other) =>
            !(other is null) &&
                   Items.SequenceEqual(other.Items) &&
                   TotalOfficialAmount == other.TotalOfficialAmount &&
                   TotalPrivateAmount == other.TotalPrivateAmount;

        public override bool Equals(object obj) =>
            Equals(obj as ItemizedExpenseSchedule);

        /// <summary>
        /// Hashes only the totals. Equal schedules always have equal totals, so the hash stays
        /// consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -1492036564;
            hashCode = hashCode * -1521134295 + TotalOfficialAmount.GetHashCode();
            hashCode = hashCode * -1521134295 + TotalPrivateAmount.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(ItemizedExpenseSchedule left, ItemizedExpenseSchedule right) =>
            EqualityComparer<ItemizedExpenseSchedule>.Default.Equals(left, right);
        public static bool operator !=(ItemizedExpenseSchedule left, ItemizedExpenseSchedule right) =>
            !(left == right);

        public override string ToString() =>
            $"{Items.Count} item(s). " +
            $"Official {TotalOfficialAmount:0.00}. " +
            $"Private {TotalPrivateAmount:0.00}. " +
            $"Total {GrandTotal:0.00}.";
    }
}
