/*
 * Turns a domain ledger report into printed ledger pages and can also write its items to an Excel
 * workbook. Rendering asks the domain report for its pages, passing InvoicesPerPage. For each page
 * it reports progress, builds a view model whose header carries the page number and page count,
 * and adds it through AddPage. Export asks the user for a file path, fills one worksheet from all
 * items, saves it, and runs the configured after-save action only if the save succeeded. The base
 * class gets a null view model because each page builds its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OfficeOpenXml;
using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;
using ZALDERIX.ReportGen.AccountsReceivable.Views;
using ZALDERIX.ReportGen.AccountsReceivable.ViewModels;
using ZALDERIX.ReportGen.Templates.ViewModels;
using ZALDERIX.ReportGen.Export;

namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// Renders the A/R ledger. Supports exporting to .xlsx.
    /// </summary>
    public sealed class AccountsReceivableLedgerReport : Report, IExportXlsx
    {
        /// <summary>
        /// Passed to GetPages to set how many invoices go on one page.
        /// </summary>
        private const int InvoicesPerPage = 35;

        /// <summary>
        /// The domain ledger that both rendering and export read from.
        /// </summary>
        private global::ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain.AccountsReceivableLedgerReport Report { get; }

        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="AccountsReceivableLedgerReport"/>.
        /// </summary>
        /// <param name="services"><see cref="ReportServices"/>.</param>
        /// <param name="report"><see cref="global::ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain.AccountsReceivableLedgerReport"/>.</param>
        public AccountsReceivableLedgerReport(ReportServices services, global::ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain.AccountsReceivableLedgerReport report) : base(services, string.Format("Accounts Receivable {0:MM-dd-yyyy}", report.Header.Date), null)
        {
            Report = report ?? throw new ArgumentNullException(nameof(report));
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// Renders the report pages.
        /// </summary>
        /// <param name="ct"><see cref="CancellationToken"/>.</param>
        protected override async Task RenderInternal(CancellationToken ct)
        {
            // Materialized once so that pages.Count can be shown in every page header and progress
            // update.
            ImmutableList<Page> pages = Report.GetPages(InvoicesPerPage).ToImmutableList();
            int pageNumber = 1;

            foreach (Page page in pages)
            {
                // Progress is raised before the page is added, e.g. 1 of 3, then 2 of 3.
                OnRenderUpdated(pageNumber, pages.Count);

                // The header has no end date (null), and page numbers run from 1 to pages.Count.
                AccountsReceivableLedgerViewModel viewModel = new AccountsReceivableLedgerViewModel(new LedgerHeaderViewModel(Report.Header.NameOfReporter, Report.Header.Date, null, pageNumber, pages.Count), Report.Header.OfficialOrPrivate, page);
                await AddPage<AccountsReceivableLedger>(viewModel, ct);
                pageNumber++;
            }
        }

        #endregion

        #region IExportXlsx members

        /// <summary>
        /// Exports the ledger items to a .xlsx file.
        /// </summary>
        /// <param name="options"><see cref="XlsxExportOptions"/>.</param>
        public void ExportXlsx(XlsxExportOptions options)
        {
            // Checked before any dialog opens, so a null options value fails before anything is
            // shown.
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            Microsoft.Win32.SaveFileDialog dialog = CreateSaveFileDialog("Excel Workbook|*.xlsx");

            // ShowDialog returns a nullable bool; GetValueOrDefault treats null like a cancel, so
            // nothing is written.
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                // Each domain item is wrapped first in an ItemViewModel and then in its xlsx row
                // view model.
                IEnumerable<XlsxItemViewModel> items = Report.Items.Select(i => new XlsxItemViewModel(new ItemViewModel(i)));
                bool saved;

                using (ExcelPackage package = new ExcelPackage())
                {
                    // The sheet name uses a year-month-day date, while the report title uses
                    // month-day-year.
                    XlsxUtils.CreateWorksheet(package, string.Format("Accounts Receivable {0:yyyy'-'MM'-'dd}", Report.Header.Date), items);

                    // The save runs inside the using block so the package is still open while it
                    // is written to the chosen path.
                    saved = TrySaveFile(() => { CreateOrOverwriteFileStream(dialog.FileName, fs => package.SaveAs(fs)); });
                }

                if (saved)
                {
                    PerformFileAction(options.FileSaveAction, dialog);
                }
            }
        }

        #endregion
    }
}
