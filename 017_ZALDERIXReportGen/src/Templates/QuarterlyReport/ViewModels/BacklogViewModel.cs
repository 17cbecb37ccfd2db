/*
 * Holds the civil and criminal backlog figures: the page count and the date of the oldest order
 * for each. The dates are nullable, and every value is stored exactly as passed, with no checks.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels
{
    public sealed class BacklogViewModel
    {
        public int CivilPages { get; }
        public DateTime? OldestCivilOrder { get; }

        public int CriminalPages { get; }
        public DateTime? OldestCriminalOrder { get; }

        public BacklogViewModel(int civilPages, DateTime? oldestCivilOrder, int criminalPages, DateTime? oldestCriminalOrder)
        {
            CivilPages = civilPages;
            OldestCivilOrder = oldestCivilOrder;

            CriminalPages = criminalPages;
            OldestCriminalOrder = oldestCriminalOrder;
        }
    }
}
