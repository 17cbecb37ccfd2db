/*
 * Renders a transcript collections ledger as printed pages and exports its items to an Excel
 * workbook. The domain report is split into pages, and each page becomes a view model whose header
 * carries its page number and the page total. Rendering goes through the base Report's AddPage,
 * with progress raised before each page. The export is separate: it maps every item, not page by
 * page, to a spreadsheet row, and runs the post-save file action only when the save succeeds.
 */
using Microsoft.Win32;
using OfficeOpenXml;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Documentation;
using ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;
using ZALDERIX.ReportGen.Export;
using ZALDERIX.ReportGen.TranscriptCollectionsLedger.ViewModels;
using TranscriptCollectionsLedgerView = ZALDERIX.ReportGen.TranscriptCollectionsLedger.Views.TranscriptCollectionsLedger;

namespace ZALDERIX.ReportGen.TranscriptCollectionsLedger
{
    /// <summary>
    /// A report for showing collections.
    /// </summary>
    /// <seealso href="https://www.uscourts.gov/sites/default/files/forms/co12.pdf">12-CO12</seealso>
    public sealed class TranscriptCollectionsLedgerReport : Report, IExportXlsx, IGetDocumentation
    {
        /// <summary>
        /// The page size handed to the domain report's GetPages when it splits items into pages.
        /// </summary>
        private const int InvoicesPerPage = 16;

        /// <summary>
        /// The domain ledger that supplies the pages, the header fields and the flat item list used
        /// by both rendering and export.
        /// </summary>
        private ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain.TranscriptCollectionsLedgerReport Report { get; }

        public TranscriptCollectionsLedgerReport(
            ReportServices services,
            string documentName,
            ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain.TranscriptCollectionsLedgerReport report)
            : base(services, documentName, null)
        {
            Report = report;
        }

        protected sealed override async Task RenderInternal(CancellationToken ct)
        {
            // Materializing the pages fixes their Count before the loop, so each header and
            // progress update can show "page n of total" without enumerating GetPages twice.
            var pages = Report.GetPages(InvoicesPerPage).ToImmutableList();
            int pageNumber = 1;

            foreach (var page in pages)
            {
                // Progress is raised before the page is built, so the first update reports 1 of
                // Count.
                OnRenderUpdated(pageNumber, pages.Count);
                var viewModel = new TranscriptCollectionsViewModel(
                    new Templates.ViewModels.LedgerHeaderViewModel(
                        Report.Header.NameOfReporter,
                        Report.Header.StartDate,
                        Report.Header.EndDate,
                        pageNumber: pageNumber,
                        totalPages: pages.Count
                    ),
                    ordersOrDeliveries: Report.Header.OrdersOrDeliveries,
                    page: page
                );                
                // ConfigureAwait(true) resumes on the captured synchronization context, so the
                // next page's view is created on the same context as the first.
                await AddPage<TranscriptCollectionsLedgerView>(viewModel, ct).ConfigureAwait(true);
                // Page numbers are 1-based and move forward only after the page has been added.
                pageNumber++;
            }
        }

        /// <summary>
        /// The options are checked before any dialog is shown, so a null argument never opens a
        /// save prompt.
        /// </summary>
        public void ExportXlsx(XlsxExportOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            SaveFileDialog dialog = CreateSaveFileDialog(@"Excel Workbook|*.xlsx");
            // ShowDialog returns a nullable bool; comparing with true treats both cancel (false)
            // and null as no export.
            if (dialog.ShowDialog() == true)
            {
                // Select is lazy, so items are mapped only when CreateWorksheet enumerates them,
                // inside the using block.
                var viewModels = Report.Items.Select(i => new XlsxItemViewModel(i));
                bool saved;
                using (var package = new ExcelPackage())
                {
                    package.CreateWorksheet("Transcript Collections", viewModels);
                    // The flag is kept outside the using block so the package is disposed before
                    // the follow-up action runs.
                    saved = TrySaveFile(() => CreateOrOverwriteFileStream(dialog.FileName, fs => package.SaveAs(fs)));
                }
                if (saved)
                {
                    PerformFileAction(options.FileSaveAction, dialog);
                }
            }
        }

        /// <summary>
        /// This explicit interface member is reachable only through an IGetDocumentation reference.
        /// </summary>
        string IGetDocumentation.GetArticleId()
        {
            return KnownArticles.ArticleReportsAO39;
        }
    }
}
