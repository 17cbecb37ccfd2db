/*
 * Renders an attendance hearing ledger as printed pages and exports its items to an Excel
 * workbook. RenderInternal splits the wrapped report into pages of 16 items. For each page it
 * reports progress, builds a header with the page number and page count, wraps the page in a view
 * model and adds it as a view. ExportXlsx first asks the user for a file path, then builds one
 * worksheet from every item in the report. It runs the chosen follow-up file action only when the
 * save succeeds.
 */
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Domain;
using ZALDERIX.ReportGen.Export;
using ZALDERIX.ReportGen.ExtendedAttendanceInformationLedger.ViewModels;
using ZALDERIX.ReportGen.ExtendedAttendanceInformationLedger.Views;
using ZALDERIX.ReportGen.Templates.ViewModels;

using Microsoft.Win32;
using OfficeOpenXml;

namespace ZALDERIX.ReportGen.ExtendedAttendanceInformationLedger
{
    public class ExtendedAttendanceInformationLedgerReport : Report, IExportXlsx
    {
        const int ItemsPerPage = 16;

        AttendanceHearingLedgerReport Report { get; }

        public ExtendedAttendanceInformationLedgerReport(ReportServices services, AttendanceHearingLedgerReport report)
            : base(services, name: $"Extended Attendance Information {report.Header.StartDate:MM-dd-yyyy} to {report.Header.EndDate:MM-dd-yyyy}")
        {
            Report = report;
        }

        protected override async Task RenderInternal(CancellationToken ct)
        {
            // The pages are materialized once so that pages.Count is known before the first page
            // renders; every header and every progress update needs that total.
            ImmutableList<Documents.Core.ILedgerPage<Item, Accumulable>> pages = Report.GetPages(ItemsPerPage).ToImmutableList();
            // The count is 1-based because it is shown to the user in the header and in progress
            // updates.
            int pageNumber = 1;
            foreach (var page in pages)
            {
                OnRenderUpdated(pageNumber, pages.Count);

                var header = new LedgerHeaderViewModel(Report.Header.NameOfReporter, Report.Header.StartDate, Report.Header.EndDate, pageNumber, pages.Count);

                var model = new ExtendedAttendanceInformationViewModel(header, page);

                // ConfigureAwait(true) resumes on the captured synchronization context, so the
                // next page's header and view model are built on the same context as the first.
                await AddPage<Views.ExtendedAttendanceInformationLedger>(model, ct).ConfigureAwait(true);

                pageNumber++;
            }
        }

        public void ExportXlsx(XlsxExportOptions options)
        {
            var dialog = CreateSaveFileDialog("Excel Workbook|*.xlsx");

            // ShowDialog returns a nullable bool. Anything but true, including a cancel or a
            // closed window, ends the export before any workbook is built.
            if (dialog.ShowDialog() != true) return;

            // This is a lazy query, so each view model is created only when the worksheet
            // enumerates it.
            var items = Report.Items.Select(i => new XlsxItemViewModel(i));

            bool saveFileResult;
            using (var package = new ExcelPackage())
            {
                XlsxUtils.CreateWorksheet(package,
                                          worksheetName: $"Extended Attendance Information {Report.Header.StartDate:MM-dd-yyyy} to {Report.Header.EndDate:MM-dd-yyyy}",
                                          items);

                // The stream is written while the package is still open, and the package is
                // disposed before any file action runs.
                saveFileResult = TrySaveFile(() => CreateOrOverwriteFileStream(dialog.FileName, fs => package.SaveAs(fs)));
            }

            // The file action is skipped when TrySaveFile reports failure.
            if (saveFileResult)
            {
                PerformFileAction(options.FileSaveAction, dialog);
            }
        }
    }
}
