/*
 * Runs the extended attendance information ledger: when asked to render, it queries attendance
 * hearing ledger data for the date range picked in the inherited range selector, then builds a
 * report from that result, hands it to the progress view model and renders it. The query service
 * is built once in the constructor from the same data context builder given to the base class.
 */
using System.Threading.Tasks;
using ZALDERIX.UX.Print.ReportProgress.ViewModels;
using ZALDERIX.ReportGen.ExtendedAttendanceInformationLedger;
using ZALDERIX.ReportGen;
using ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Query;
using System;
using System.Threading;
using ZALDERIX.Data;

namespace ZALDERIX.UX.Print.ExtendedAttendanceInformationLedger.ViewModels
{
    public class PrepareExtendedAttendanceInformationLedgerViewModel : PrepareReportViewModel<ExtendedAttendanceInformationLedgerReport>
    {
        private ReportServices Services { get; }
        private DataContextBuilder DataContextBuilder { get; }
        private AttendanceHearingLedgerReportQueryService QueryService { get; }

        public PrepareExtendedAttendanceInformationLedgerViewModel(ReportServices services, DataContextBuilder dataContextBuilder) : base(dataContextBuilder)
        {
            Services = services;
            DataContextBuilder = dataContextBuilder;
            QueryService = new AttendanceHearingLedgerReportQueryService(DataContextBuilder);
        }

        /// <summary>
        /// Steps run in a fixed order: status update, query, report construction, registration with
        /// the progress view model, and only then the awaited render. The cancellation token goes
        /// to both the query and the render.
        /// </summary>
        protected override async Task RenderInternal(CancellationToken ct)
        {
            ReportProgressViewModel.Status = StatusMessages.RunningQuery;

            // The fully qualified name picks the query options type of the attendance hearing
            // ledger revision. Both dates are read at render time, so the query uses whatever the
            // range selector holds at that moment.
            var queryOptions = new Documents.Reports.AttendanceHearingLedger.Revision201907.Query.QueryOptions(
                fromDate: this.RangeSelectorViewModel.FromDate,
                toDate: this.RangeSelectorViewModel.ToDate);

            var resultFromQuery = await QueryService.GenerateReport(queryOptions, ct);

            // Report is replaced on each render, and the new instance is registered before its
            // Render is awaited.
            Report = new ExtendedAttendanceInformationLedgerReport(Services, resultFromQuery);
            ReportProgressViewModel.RegisterReport(Report);

            await Report.Render(ct);
        }
    }
}
