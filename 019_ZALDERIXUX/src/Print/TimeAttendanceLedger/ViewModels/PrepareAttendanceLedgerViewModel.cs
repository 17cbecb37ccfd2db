/*
 * Prepares the attendance ledger report for a chosen date range. RenderInternal shows a query
 * status, runs the ledger query for the range selector's From and To dates, wraps the result in a
 * report and renders it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data;
using ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Query;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.AttendanceLedger;
using ZALDERIX.UX.Print;
using ZALDERIX.UX.Print.ReportProgress.ViewModels;

namespace ZALDERIX.UX.Print.TimeAttendanceLedger.ViewModels
{
    public sealed class PrepareAttendanceLedgerViewModel : PrepareReportViewModel<AttendanceLedgerReport>
    {
        private DataContextBuilder DataContextBuilder { get; }

        private AttendanceLedgerReportQueryService QueryService { get; }

        private ReportServices Services { get; }

        public PrepareAttendanceLedgerViewModel(ReportServices services, DataContextBuilder dataContextBuilder) : base(dataContextBuilder)
        {
            Services = services ?? throw new ArgumentNullException(nameof(services));
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            QueryService = new AttendanceLedgerReportQueryService(dataContextBuilder);
        }

        protected override async Task RenderInternal(CancellationToken ct)
        {
            using var data = DataContextBuilder.GetInstance();
            ReportProgressViewModel.Status = StatusMessages.RunningQuery;
            var queryOptions = new QueryOptions(RangeSelectorViewModel.FromDate, RangeSelectorViewModel.ToDate);
            var query = await QueryService.GenerateReport(queryOptions, ct);
            // Report is set before rendering so the base Render can clear it if rendering fails or
            // is cancelled.
            Report = new AttendanceLedgerReport(Services, query);
            // Registering before Render lets page updates replace the query status as soon as
            // rendering starts.
            ReportProgressViewModel.RegisterReport(Report);
            await Report.Render(ct);
        }

    }
}
