/*
 * Pairs two travel fields, incidentToPrivateOrOfficial stored as PrivateActivities and
 * bySubstituteAndOther as SubstituteReporters, both required non-null, and reports their
 * StatementField.Sum as Total, so (10, 5) plus (2, 1) gives (12, 6).
 */
using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class ExpensesTravelViewModel
    {
        public StatementField PrivateActivities { get; }
        public StatementField SubstituteReporters { get; }

        public StatementField Total => StatementField.Sum(PrivateActivities, SubstituteReporters);

        public ExpensesTravelViewModel(StatementField incidentToPrivateOrOfficial, StatementField bySubstituteAndOther)
        {
            PrivateActivities = incidentToPrivateOrOfficial ?? throw new ArgumentNullException(nameof(incidentToPrivateOrOfficial));
            SubstituteReporters = bySubstituteAndOther ?? throw new ArgumentNullException(nameof(bySubstituteAndOther));
        }
    }
}
