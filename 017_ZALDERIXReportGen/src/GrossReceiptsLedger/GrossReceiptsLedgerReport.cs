/*
 * Renders a gross receipts ledger as printed pages of 35 invoices and exports every invoice to an
 * Excel worksheet. Rendering materializes the pages first. For each page it reports progress,
 * builds a header with the page number and count, and passes that header, the report's
 * official-or-private setting and the page to the page view model. Export rejects null options and
 * asks for a path. It converts each domain item to an ItemViewModel and then to a spreadsheet row,
 * and runs the follow-up file action only after a successful save. The report also supplies a
 * fixed documentation article id.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using ZALDERIX.Documentation;
using ZALDERIX.ReportGen.Export;
using ZALDERIX.ReportGen.GrossReceiptsLedger.ViewModels;
using ZALDERIX.ReportGen.GrossReceiptsLedger.Views;
using ZALDERIX.ReportGen.Templates.ViewModels;
using Microsoft.Win32;
using OfficeOpenXml;

namespace ZALDERIX.ReportGen.GrossReceiptsLedger
{
    using Domain = Documents.Reports.GrossReceipts.Revision201804.Domain;

    public sealed class GrossReceiptsLedgerReport : Report, IExportXlsx, IGetDocumentation
    {
        const int InvoicesPerPage = 35;

        Domain.GrossReceiptsLedgerReport Report { get; }

        public GrossReceiptsLedgerReport(ReportServices services, Domain.GrossReceiptsLedgerReport report)
            : base(services, name: $"Gross Receipts Ledger {report.Header.StartDate:MM-dd-yyyy} to {report.Header.EndDate:MM-dd-yyyy}")
        {
            Report = report;
        }

        protected override async Task RenderInternal(CancellationToken ct)
        {
            // ToImmutableList enumerates the pages once, so pages.Count is available to every
            // header and progress call.
            var pages = Report.GetPages(InvoicesPerPage).ToImmutableList();
            var pageNumber = 1;
            foreach (var page in pages)
            {
                OnRenderUpdated(pageNumber, pages.Count);

                var header = new LedgerHeaderViewModel(Report.Header.NameOfReporter, Report.Header.StartDate, Report.Header.EndDate, pageNumber, pages.Count);
                var viewModel  = new GrossReceiptsLedgerViewModel(header, Report.Header.OfficialOrPrivate, page);

                // ConfigureAwait(true) resumes on the captured context, so the loop continues on
                // the same context after each page is added.
                await AddPage<Views.GrossReceiptsLedger>(viewModel, ct).ConfigureAwait(true);

                pageNumber++;
            }
        }

        public void ExportXlsx(XlsxExportOptions options)
        {
            // The check runs before the dialog opens, so null options never reach
            // PerformFileAction after the user has already chosen a file.
            if (options == null) throw new ArgumentNullException(nameof(options));

            var dialog = CreateSaveFileDialog("Excel Workbook|*.xlsx");

            if (dialog.ShowDialog() != true) return;

            // Each item goes through ItemViewModel first, so the export uses the same decimal
            // conversions and field mapping as the printed page.
            var items = Report.Items.Select(i => new XlsxItemViewModel(new ItemViewModel(i)));

            bool saveFileResult;
            using (var package = new ExcelPackage())
            {
                XlsxUtils.CreateWorksheet(package, "Gross Receipts", items);
                saveFileResult = TrySaveFile(() => CreateOrOverwriteFileStream(dialog.FileName, fs => package.SaveAs(fs)));
            }

            if (saveFileResult)
            {
                PerformFileAction(options.FileSaveAction, dialog);
            }
        }

        string IGetDocumentation.GetArticleId() => KnownArticles.ArticleReportsSTGRL;
    }
}
