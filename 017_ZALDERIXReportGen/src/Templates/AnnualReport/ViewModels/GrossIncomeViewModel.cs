/*
 * Holds the three gross-income fields, receipts, attendance fees and other private income, each
 * required non-null, and derives Total with StatementField.Sum so the official and private columns
 * are totalled separately.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class GrossIncomeViewModel
    {
        public StatementField Receipts { get; }
        public StatementField AttendanceFees { get; }
        public StatementField OtherPrivateIncome { get; }

        public StatementField Total => StatementField.Sum(Receipts, AttendanceFees, OtherPrivateIncome);

        /// <summary>
        /// salaryDividendsTrustFundsAndOtherPrivate is stored as OtherPrivateIncome and
        /// receiptsForTranscripts as Receipts.
        /// </summary>
        public GrossIncomeViewModel(StatementField receiptsForTranscripts, StatementField attendanceFees, StatementField salaryDividendsTrustFundsAndOtherPrivate)
        {
            Receipts = receiptsForTranscripts ?? throw new ArgumentNullException(nameof(receiptsForTranscripts));
            AttendanceFees = attendanceFees ?? throw new ArgumentNullException(nameof(attendanceFees));
            OtherPrivateIncome = salaryDividendsTrustFundsAndOtherPrivate ?? throw new ArgumentNullException(nameof(salaryDividendsTrustFundsAndOtherPrivate));
        }
    }
}
