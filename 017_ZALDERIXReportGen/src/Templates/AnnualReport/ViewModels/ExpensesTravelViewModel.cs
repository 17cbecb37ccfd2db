using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class ExpensesTravelViewModel
    {
        public StatementField PrivateActivities { get; }
        public StatementField SubstituteReporters { get; }

        public StatementField Total => StatementField.Sum(PrivateActivities, SubstituteReporters);

        public ExpensesTravelViewModel(StatementField privateActivities, StatementField substituteReporters)
        {
            PrivateActivities = privateActivities ?? throw new ArgumentNullException(nameof(privateActivities));
            SubstituteReporters = substituteReporters ?? throw new ArgumentNullException(nameof(substituteReporters));
        }
    }
}
