/*
 * Builds the printable Attendance Ledger from one immutable attendance report and exports its
 * items to an Excel workbook. The base Report gets a title built from the header dates.
 * RenderInternal then splits the items into pages, builds a header and a page view model for each,
 * and adds them in order through AddPage. ExportXlsx writes one worksheet to the file chosen in a
 * save dialog.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using ZALDERIX.Documentation;
using ZALDERIX.Documents.Core;
using ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain;
using ZALDERIX.ReportGen.AttendanceLedger.ViewModels;
using ZALDERIX.ReportGen.AttendanceLedger.Views;
using ZALDERIX.ReportGen.Export;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.AttendanceLedger
{
    /// <summary>
    /// Defines an Attendance Ledger report to be rendered for reporters.
    /// </summary>
    public sealed class AttendanceLedgerReport : Report, IExportXlsx, IGetDocumentation
    {
        /// <summary>
        /// Fully qualified because the domain type has the same name as this class; it is assigned
        /// once in the constructor and read by both rendering and export.
        /// </summary>
        private ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain.AttendanceLedgerReport Report { get; }

        /// <summary>
        /// The number of items to place per ledger page.
        /// </summary>
        private const int AttendancePerPage = 33;

        /// <summary>
        /// Initializes a new instance of the <see cref="AttendanceLedgerReport"/> class.
        /// </summary>
        /// <param name="services">The singleton report services.</param>
        /// <param name="report">The immutable report data.</param>
        public AttendanceLedgerReport(ReportServices services, ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain.AttendanceLedgerReport report)
            : base(services, $"Attendance Ledger {report.Header.StartDate:MM-dd-yyyy} to {report.Header.EndDate:MM-dd-yyyy}")
        {
            Report = report;
        }

        /// <summary>
        /// The method called by the <see cref="Report.RenderAsync(CancellationToken)"/> method to produce the rendered view.
        /// </summary>
        /// <param name="ct">The cancellation token used to cancel the operation if cancellation has been requested.</param>
        /// <returns>A task which can be handled by child types to return values from the method.</returns>
        protected override async Task RenderInternal(CancellationToken ct)
        {
            // Materialized once so that GetPages runs a single time and pages.Count is known for
            // every header. If GetPages fills each page with up to 33 items, 70 items give pages
            // of 33, 33 and 4, numbered 1 to 3 of 3.
            var pages = Report.GetPages(AttendancePerPage).ToImmutableList();

            int pageNumber = 1;
            foreach (var page in pages)
            {
                // Progress is reported before each page is built, as 1 of N up to N of N; with no
                // items nothing is reported and no page is added.
                OnRenderUpdated(pageNumber, pages.Count);

                var headerViewModel = new LedgerHeaderViewModel(Services.GetName(), Report.Header.StartDate, Report.Header.EndDate, pageNumber, pages.Count);
                var pageViewModel = new AttendanceLedgerViewModel(headerViewModel, page);
                // Pages are awaited one at a time so they are added in page order, and
                // ConfigureAwait(true) resumes on the captured context, keeping the view work on
                // the thread that started rendering.
                await AddPage<ZALDERIX.ReportGen.AttendanceLedger.Views.AttendanceLedger>(pageViewModel, ct).ConfigureAwait(true);
                pageNumber++;
            }
        }

        /// <summary>
        /// Gets the wiki article identifier relevant to the report.
        /// </summary>
        /// <returns>If this instance has a wiki article; the identifier to generate a link.</returns>
        string IGetDocumentation.GetArticleId()
        {
            return KnownArticles.ArticleReportsAO38;
        }

        /// <summary>
        /// Exports the report in Xlsx format.
        /// </summary>
        /// <param name="options">The export options.</param>
        public void ExportXlsx(XlsxExportOptions options)
        {
            var dialog = CreateSaveFileDialog("Excel Workbook|*.xlsx");
            // ShowDialog returns bool?, so a cancelled or closed dialog (false or null) exports
            // nothing.
            if (dialog.ShowDialog() == true)
            {
                var viewModel = Report.Items.Select(i => new XlsxItemViewModel(i));

                bool success;
                using (var package = new OfficeOpenXml.ExcelPackage())
                {
                    XlsxUtils.CreateWorksheet(package, $"Attendance Ledger {this.Report.Header.StartDate:MM-dd-yyyy} to {this.Report.Header.EndDate:MM-dd-yyyy}", viewModel);
                    // The package is disposed when the using block ends, whether or not the save
                    // succeeded; only the returned flag carries the outcome out.
                    success = TrySaveFile(() =>
                    {
                        CreateOrOverwriteFileStream(dialog.FileName, fs => package.SaveAs(fs));
                    });
                }

                if (success)
                {
                    // Runs only after a successful save, so a failed write never starts the chosen
                    // file action.
                    PerformFileAction(options.FileSaveAction, dialog);
                }
            }
        }
    }
}
