/*
 * Renders the annual report from one master view model. The first page is the statement. Expense
 * schedule pages of up to 28 items each follow, and a depreciation page comes last only when
 * depreciations exist. The page total is worked out before rendering so every progress update can
 * show it. Each expense page is built by the view model from the overall page number and a start
 * index, and it is also handed the schedule built before it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Documentation;
using ZALDERIX.ReportGen.Templates.AnnualReport;
using ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels;

namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// Renders the annual report. Doesn't support exporting to anything.
    /// </summary>
    public sealed class AnnualReport : Report, IGetDocumentation
    {
        private const int ExpensesPerPage = 28;

        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="AnnualReport"/>.
        /// </summary>
        /// <param name="services"><see cref="ReportServices"/>.</param>
        /// <param name="viewModel"><see cref="MasterViewModel"/>.</param>
        public AnnualReport(ReportServices services, MasterViewModel viewModel) : base(services, string.Format("Annual Report {0}", viewModel?.StatementViewModel.StatementHeaderViewModel.Year), viewModel)
        {
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// Renders the report pages.
        /// </summary>
        /// <param name="ct"><see cref="CancellationToken"/>.</param>
        protected override async Task RenderInternal(CancellationToken ct)
        {
            MasterViewModel vm = (MasterViewModel)ViewModel;
            int expenseItemCount = vm.ExpenseItems.Count();
            // Example: 60 expenses give ceil(60/28) = 3 pages, plus 1 statement page and 1
            // depreciation page if any, so 5 in all. The division is done in decimal because
            // integer division would give 2 pages. With no expenses, no expense pages are added.
            int totalPages = 1 +
                             (expenseItemCount > 0 ? (int)Math.Ceiling(expenseItemCount / (decimal)ExpensesPerPage) : 0) +
                             (vm.DepreciationScheduleViewModel.Depreciations.Any() ? 1 : 0);
            int expenseIndex = 0;
            // Null for the first expense page; after that it holds the page built just before.
            ItemizedExpensesScheduleViewModel previousSchedule = null;
            // One counter runs across all page kinds, so the first expense page is page 2.
            int page = 1;

            // Page 1
            OnRenderUpdated(page++, totalPages);
            await AddPage<StatementReport>(vm.StatementViewModel, ct).ConfigureAwait(true);

            // With 60 items the index takes the values 0, 28 and 56, then 84 ends the loop, which
            // matches the 3 pages counted above.
            while (expenseIndex < expenseItemCount)
            {
                OnRenderUpdated(page, totalPages);
                ItemizedExpensesScheduleViewModel itemizedExpensesScheduleViewModel = vm.CreateExpenseSchedulePage(page, expenseIndex, ExpensesPerPage, previousSchedule);
                previousSchedule = itemizedExpensesScheduleViewModel;
                await AddPage<ItemizedExpensesReport>(itemizedExpensesScheduleViewModel, ct).ConfigureAwait(true);                
                page++;
                expenseIndex += ExpensesPerPage;
            }

            // Uses the same test as the total count, so the reported total matches the pages
            // actually added.
            if (vm.DepreciationScheduleViewModel.Depreciations.Any())
            {
                OnRenderUpdated(page++, totalPages);
                await AddPage<DepreciationReport>(vm.DepreciationScheduleViewModel, ct).ConfigureAwait(true);
            }
        }

        #endregion

        /// <summary>
        /// Explicit implementation, so it can only be called through an IGetDocumentation
        /// reference.
        /// </summary>
        string IGetDocumentation.GetArticleId() => KnownArticles.ArticleReportsAO40B;
    }
}
