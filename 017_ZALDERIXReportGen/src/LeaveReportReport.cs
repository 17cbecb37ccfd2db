/*
 * Renders the days that have leave hours as a paged ledger. Days with zero leave hours are
 * filtered out and the rest are sorted by date, then split into pages of 28. Each page receives
 * the previous page's grand total as its starting running total, so pages must be built in order.
 * The start and end dates only appear in the title and header; the days are not filtered by them
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.ReportGen.Templates;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// Renders the leave report. Doesn't support exporting to anything.
    /// </summary>
    public sealed class LeaveReportReport : Report
    {
        /// <summary>
        /// Used both to slice the entries and to work out the page count given to each header.
        /// </summary>
        private const int ItemsPerPage = 28;

        private IEnumerable<Day> Days { get; }

        private DateTime StartDate { get; }

        private DateTime EndDate { get; }

        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="LeaveReportReport"/>.
        /// </summary>
        /// <param name="services"><see cref="ReportServices"/>.</param>
        /// <param name="days"><see cref="IEnumerable{Day}"/>.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        public LeaveReportReport(ReportServices services, IEnumerable<Day> days, DateTime startDate, DateTime endDate) : base(services, string.Format("Leave Report {0:MM-dd-yyyy} to {1:MM-dd-yyyy}", startDate, endDate), null)
        {
            // Only days is null-checked; the dates are value types.
            Days = days ?? throw new ArgumentNullException(nameof(days));
            StartDate = startDate;
            EndDate = endDate;
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// Renders the report pages.
        /// </summary>
        /// <param name="ct"><see cref="CancellationToken"/>.</param>
        protected override async Task RenderInternal(CancellationToken ct)
        {
            int page = 1;
            int index = 0;
            // An empty item starts the running total for the first page.
            LeaveReportViewModel.LeaveItem lastRunningTotal = new LeaveReportViewModel.LeaveItem();
            // Only days with nonzero leave hours are kept, ordered by date.
            IOrderedEnumerable<Day> leaveEntries = Days.Where(a => a.WorkingAttendance.LeaveAttendance.Hours.Value != decimal.Zero).OrderBy(a => a.Date.Value);

            // Example: 60 entries give pages starting at index 0, 28 and 56; the last page has 4
            // items.
            while (index < leaveEntries.Count())
            {
                OnRenderUpdated(page, leaveEntries.Count(), ItemsPerPage);

                IEnumerable<Day> items = leaveEntries.Skip(index).Take(ItemsPerPage);
                List<LeaveReportViewModel.LeaveItem> leaveItems = new List<LeaveReportViewModel.LeaveItem>(ItemsPerPage);

                foreach (Day item in items)
                {
                    leaveItems.Add(new LeaveReportViewModel.LeaveItem(item));
                }

                // The reporter name in the header comes from the services, not from the days.
                LeaveReportViewModel leaveReportViewModel = new LeaveReportViewModel(new LedgerHeaderViewModel(Services.GetName(), StartDate, EndDate, page, GetTotalPages(leaveEntries.Count(), ItemsPerPage)), leaveItems, lastRunningTotal);
                // This page's grand total becomes the starting total for the next page.
                lastRunningTotal = leaveReportViewModel.GrandTotal;
                await AddPage<LeaveReport>(leaveReportViewModel, ct).ConfigureAwait(true);
                page++;
                index += ItemsPerPage;
            }
        }

        #endregion
    }
}
