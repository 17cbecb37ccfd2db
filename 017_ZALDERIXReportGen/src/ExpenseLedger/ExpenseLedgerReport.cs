/*
 * Renders an expense ledger report as printed pages and exports its items to an Excel workbook.
 * RenderInternal splits the domain report into pages of ExpensesPerPage rows. For each page it
 * builds a view model whose header carries the page number and page count, reports progress, and
 * adds the page through the base class. ExportXlsx asks for a save location and maps every report
 * item through ExpenseViewItem into an XlsxItemViewModel row. It writes those rows to one
 * worksheet and runs the configured file action only if saving succeeded.
 */
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Documentation;
using ZALDERIX.ReportGen.ExpenseLedger.ViewModels;
using ZALDERIX.ReportGen.Export;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.ExpenseLedger
{
    public sealed class ExpenseLedgerReport : Report, IExportXlsx, IGetDocumentation
    {
        const int ExpensesPerPage = 22;
        ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain.ExpenseLedgerReport Report { get; }

        public ExpenseLedgerReport(
            ReportServices services,
            ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain.ExpenseLedgerReport report)
            : base(services, $"Expense Ledger {report.Header.StartDate:MM-dd-yyyy} to {report.Header.EndDate:MM-dd-yyyy}", null)
        {
            this.Report = report;
        }

        protected override async Task RenderInternal(CancellationToken ct)
        {
            // The pages are materialized once so that pages.Count is known for the header and for
            // progress before the first page renders; for example, 50 items give 3 pages.
            var pages = Report.GetPages(ExpensesPerPage).ToImmutableList();
            int pageNumber = 1;
            foreach (var page in pages)
            {
                // Progress is reported before each page is added, so the first call is (1, count)
                // and the last is (count, count).
                OnRenderUpdated(pageNumber, pages.Count);
                var vm = new ExpenseLedgerViewModel(
                    header: new LedgerHeaderViewModel(this.Report.Header.NameOfReporter, this.Report.Header.StartDate, this.Report.Header.EndDate, pageNumber, pages.Count),
                    officialOrPrivate: this.Report.Header.OfficialOrPrivate,
                    page: page);
                // Awaiting on the captured context means the next page's view model and view are
                // built on the same synchronization context as the first.
                await AddPage<Views.ExpenseLedger>(vm, ct).ConfigureAwait(continueOnCapturedContext: true);
                pageNumber++;
            }
        }

        string IGetDocumentation.GetArticleId() => KnownArticles.ArticleReportsAO37;

        public void ExportXlsx(XlsxExportOptions options)
        {
            var dialog = CreateSaveFileDialog("Excel Workbook|*.xlsx");
            // ShowDialog returns a nullable bool, so cancelling or closing the dialog skips the
            // export entirely.
            if (dialog.ShowDialog() == true)
            {
                // Going through ExpenseViewItem gives the worksheet the same O/P codes and decimal
                // values as the printed pages. Because Select is lazy, an unknown
                // OfficialOrPrivate value throws while CreateWorksheet enumerates the items, not
                // here.
                var items = Report.Items.Select(i => new XlsxItemViewModel(new ExpenseViewItem(i)));
                bool success;
                using (var package = new OfficeOpenXml.ExcelPackage())
                {
                    XlsxUtils.CreateWorksheet(package, $"Expense Ledger {Report.Header.StartDate:MM-dd-yyyy} to {Report.Header.EndDate:MM-dd-yyyy}", items);
                    success = TrySaveFile(() => CreateOrOverwriteFileStream(dialog.FileName, fs => package.SaveAs(fs)));
                }

                // If saving failed, no file action is run.
                if (success)
                    PerformFileAction(options.FileSaveAction, dialog);
            }
        }
    }
}
