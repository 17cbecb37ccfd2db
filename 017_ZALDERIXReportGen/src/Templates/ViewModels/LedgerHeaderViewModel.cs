/*
 * Holds the header fields for a ledger page: the user name, the reporting period with an optional
 * end, and the page position.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.ViewModels
{
    public class LedgerHeaderViewModel : PrintViewModelBase
    {
        public string UserName { get; }
        public DateTime PeriodStart { get; }
        public DateTime? PeriodEnd { get; }
        public int PageNumber { get; }
        public int TotalPages { get; }

        public LedgerHeaderViewModel(string userName, DateTime periodStart, DateTime? periodEnd, int pageNumber, int totalPages)
        {
            UserName = userName;
            PeriodStart = periodStart;
            PeriodEnd = periodEnd;
            PageNumber = pageNumber;
            TotalPages = totalPages;
        }

        /// <summary>
        /// Produces a blank header with an empty name, a DateTime.MinValue start, no end date and
        /// zero page counts.
        /// </summary>
        public LedgerHeaderViewModel() : this(string.Empty, default(DateTime), default(DateTime?), 0, 0) { }
    }
}
