/*
 * Builds one AO-40-B report from a header, a gross income statement and an expense statement, and
 * rejects a null for any of them. Net income is derived once, in the constructor, by subtracting
 * the expense total from the gross income total. The itemized expense and depreciation schedules
 * are read through the expense statement rather than held separately. Equality, hashing and the
 * operators compare the three parts by value, and they leave net income out because it follows
 * from those parts.
 */
using System;
using System.Collections.Generic;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain
{
    /// <summary>
    ///     AO-40-B form revision 2016-12.
    /// </summary>
    public sealed class AO40BReport : IEquatable<AO40BReport>
    {
        /// <summary>
        ///     Gets form header (information about the processing office and the taxpayer).
        /// </summary>
        public Header Header { get; }

        /// <summary>
        ///     Gets gross income statement.
        /// </summary>
        public GrossIncomeStatement GrossIncomeStatement { get; }

        /// <summary>
        ///     Gets expense statement.
        /// </summary>
        public ExpenseStatement ExpenseStatement { get; }

        /// <summary>
        ///     Gets net income.
        /// </summary>
        public StatementItem NetIncome { get; }

        /// <summary>
        ///     Gets itemized expense schedule.
        /// </summary>
        public ItemizedExpenseSchedule ItemizedExpenseSchedule => ExpenseStatement.ItemizedExpenseSchedule;

        /// <summary>
        ///     Gets depreciation schedule.
        /// </summary>
        public DepreciationSchedule DepreciationSchedule => ExpenseStatement.DepreciationSchedule;

        /// <summary>
        ///     Initializes a new instance
        ///     of the <see cref="AO40BReport" /> class.
        /// </summary>
        /// <param name="header">
        ///     Form header.
        /// </param>
        /// <param name="grossIncomeStatement">
        ///     Gross income statement.
        /// </param>
        /// <param name="expenseStatement">
        ///     Expense statement.
        /// </param>
        public AO40BReport(Header header,
                           GrossIncomeStatement grossIncomeStatement,
                           ExpenseStatement expenseStatement)
        {
            // Each part is checked before NetIncome is computed, so the subtraction below never
            // reads a null statement.
            Header =
                header ?? throw new ArgumentNullException(nameof(header));

            GrossIncomeStatement =
                grossIncomeStatement ?? throw new ArgumentNullException(nameof(grossIncomeStatement));

            ExpenseStatement =
                expenseStatement ?? throw new ArgumentNullException(nameof(expenseStatement));

            // This is computed from the totals at construction, not on each read; for example, a
            // gross total of 50,000 and an expense total of 18,000 give 32,000.
            NetIncome = GrossIncomeStatement.Total - ExpenseStatement.Total;
        }

        #region Object value semantics

        public bool Equals(AO40BReport other)
        {
            // The type pattern fails for null, so Equals(null) is false; the tuple evaluates all
            // three part comparisons before the results are tested.
            return other is AO40BReport report &&
                   (Header.Equals(report.Header),
                    GrossIncomeStatement.Equals(report.GrossIncomeStatement),
                    ExpenseStatement.Equals(report.ExpenseStatement)) is var (e1, e2, e3) && e1 && e2 && e3;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AO40BReport);
        }

        public override int GetHashCode()
        {
            // This is a multiply-and-add hash over the same three parts that Equals compares, so
            // equal reports hash alike; unchecked lets the products wrap instead of throwing.
            unchecked
            {
                var hashCode = 171714941;

                hashCode = hashCode * -1521134295 + EqualityComparer<Header>.Default.GetHashCode(Header);
                hashCode = hashCode * -1521134295 + EqualityComparer<GrossIncomeStatement>.Default.GetHashCode(GrossIncomeStatement);
                hashCode = hashCode * -1521134295 + EqualityComparer<ExpenseStatement>.Default.GetHashCode(ExpenseStatement);

                return hashCode;
            }
        }

        public static bool operator ==(AO40BReport left, AO40BReport right)
        {
            // The default comparer treats two nulls as equal and a single null as unequal, and
            // otherwise calls Equals(AO40BReport).
            return EqualityComparer<AO40BReport>.Default.Equals(left, right);
        }

        public static bool operator !=(AO40BReport left, AO40BReport right)
        {
            return !(left == right);
        }

        #endregion
    }
}
