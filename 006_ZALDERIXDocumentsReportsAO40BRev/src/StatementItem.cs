/*
 * Represents one report line as an official and a private Money amount. It supports
 * column-by-column addition and subtraction, and its record value equality compares both amounts.
 */
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain
{
    public sealed record StatementItem(Money Official, Money Private)
    {
        /// <summary>
        /// Accepts plain decimals and turns each into Money. The parameter names match the
        /// positional properties.
        /// </summary>
        public StatementItem(decimal Official, decimal Private)
            : this(Money.FromDecimal(Official), Money.FromDecimal(Private)) { }

        /// <summary>
        /// Creates a line of zero in both columns.
        /// </summary>
        public StatementItem()
            : this(Money.Zero, Money.Zero) { }

        public Money Total =>
            Official + Private;

        /// <summary>
        /// Works column by column and never mixes the columns: (100, 20) minus (30, 5) gives (70,
        /// 15), whose Total is 85. A null operand throws when its amounts are read.
        /// </summary>
        public static StatementItem Add(StatementItem left, StatementItem right) =>
            new StatementItem(left.Official + right.Official, left.Private + right.Private);
        public static StatementItem Subtract(StatementItem left, StatementItem right) =>
            new StatementItem(left.Official - right.Official, left.Private - right.Private);
        public static StatementItem operator +(StatementItem left, StatementItem right) =>
            Add(left, right);
        public static StatementItem operator -(StatementItem left, StatementItem right) =>
            Subtract(left, right);

        /// <summary>
        /// Shows each amount with the 0.00 format.
        /// </summary>
        public override string ToString() =>
            $"StatementItem Official {Official:0.00}. Private {Private:0.00}. Total {Total:0.00}.";
    }

}
