using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class GrossIncomeViewModel
    {
        public StatementField Receipts { get; }
        public StatementField AttendanceFees { get; }
        public StatementField OtherPrivateIncome { get; }

        public StatementField Total => StatementField.Sum(Receipts, AttendanceFees, OtherPrivateIncome);

        public GrossIncomeViewModel(StatementField receipts, StatementField attendanceFees, StatementField otherPrivateIncome)
        {
            Receipts = receipts ?? throw new ArgumentNullException(nameof(receipts));
            AttendanceFees = attendanceFees ?? throw new ArgumentNullException(nameof(attendanceFees));
            OtherPrivateIncome = otherPrivateIncome ?? throw new ArgumentNullException(nameof(otherPrivateIncome));
        }
    }
}
