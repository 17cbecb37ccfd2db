/*
 * Holds a reporter's gross income as three StatementItem lines and their column-by-column total.
 * Attendance fees and the salary, dividends and other line may carry only private money;
 * transcript receipts may carry both columns. Equality compares the three inputs and leaves out
 * the derived total.
 */
using System;
using System.Collections.Generic;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain
{
    public sealed class GrossIncomeStatement : IEquatable<GrossIncomeStatement>
    {
        public StatementItem ReceiptsForTranscripts { get; }
        public StatementItem AttendanceFees { get; }
        public StatementItem SalaryDividendsTrustFundsAndOtherPrivate { get; }
        public StatementItem Total { get; }

        public GrossIncomeStatement(
            StatementItem receiptsForTranscripts,
            StatementItem attendanceFees,
            StatementItem salaryDividendsTrustFundsAndOtherPrivate)
        {
            // Returns the item so a check and its assignment can share a line.
            static StatementItem AssertNotNull(StatementItem item, string name) =>
                item ?? throw new ArgumentNullException(name);

            // The null check runs before item.Official is read. A line such as (0, 300) is
            // accepted, but (10, 300) throws ArgumentException naming the parameter.
            static StatementItem AssertNotNullPrivateOnly(StatementItem item, string name)
            {
                AssertNotNull(item, name);
                if (item.Official != 0m) { throw new ArgumentException("Item cannot have a value for official expenses.", name); }
                return item;
            }

            // Transcript receipts may split between the official and private columns, so only null
            // is rejected.
            ReceiptsForTranscripts = receiptsForTranscripts ?? throw new ArgumentNullException(nameof(receiptsForTranscripts));
            AttendanceFees = AssertNotNullPrivateOnly(attendanceFees, nameof(attendanceFees));
            SalaryDividendsTrustFundsAndOtherPrivate = AssertNotNullPrivateOnly(salaryDividendsTrustFundsAndOtherPrivate, nameof(salaryDividendsTrustFundsAndOtherPrivate));

            // Adds the lines column by column. Transcripts (5000, 2000), attendance (0, 300) and
            // other (0, 700) give a total of (5000, 3000).
            Total = ReceiptsForTranscripts + AttendanceFees + SalaryDividendsTrustFundsAndOtherPrivate;
        }

        /// <summary>
        /// Compares only the three inputs; Total follows from them. A null other gives false.
        /// </summary>
        public bool Equals(GrossIncomeStatement other) =>
            !(other is null) &&
            EqualityComparer<StatementItem>.Default.Equals(ReceiptsForTranscripts, other.ReceiptsForTranscripts) &&
                   EqualityComparer<StatementItem>.Default.Equals(AttendanceFees, other.AttendanceFees) &&
                   EqualityComparer<StatementItem>.Default.Equals(SalaryDividendsTrustFundsAndOtherPrivate, other.SalaryDividendsTrustFundsAndOtherPrivate);

        public override bool Equals(object obj) =>
            Equals(obj as GrossIncomeStatement);

        /// <summary>
        /// Uses the same three fields as Equals, so equal statements always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -2081580450;
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(ReceiptsForTranscripts);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(AttendanceFees);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(SalaryDividendsTrustFundsAndOtherPrivate);
            return hashCode;
        }

        /// <summary>
        /// The ! marks only silence nullable warnings and do nothing at run time. The default
        /// comparer treats two nulls as equal.
        /// </summary>
        public static bool operator ==(GrossIncomeStatement left, GrossIncomeStatement right) =>
            EqualityComparer<GrossIncomeStatement>.Default.Equals(left!, right!);
        public static bool operator !=(GrossIncomeStatement left, GrossIncomeStatement right) =>
            !(left == right);

        /// <summary>
        /// Gives three newline-separated lines, each shown through StatementItem's own ToString.
        /// </summary>
        public override string ToString() =>
            $"Transcripts:     {ReceiptsForTranscripts}\n" +
            $"Attendance Fees: {AttendanceFees}\n" +
            $"Other:           {SalaryDividendsTrustFundsAndOtherPrivate}";
    }
}
