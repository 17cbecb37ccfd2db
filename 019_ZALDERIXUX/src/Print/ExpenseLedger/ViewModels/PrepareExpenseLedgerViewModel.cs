/*
 * Lets the user choose an expense type and sort order for an expense ledger, restores and saves
 * those choices in the roaming store, and runs the report. LoadDefaults and the first block of
 * RenderInternal translate between the stored enums and the view model's ExpenseType and SortMode.
 * The rest of RenderInternal maps the same two properties onto the query's enums and awaits the
 * query service. It then builds, registers and renders an ExpenseLedgerReport. The query service
 * is created here from the same DataContextBuilder the view model leases contexts from.
 */
using System.Threading;
using System.Threading.Tasks;
using DynamicData.Kernel;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.ExpenseLedger;
using ZALDERIX.UX.Print.ReportProgress.ViewModels;
using static ZALDERIX.Data.PersistenceStores.RoamingOptions.Reports.ExpenseLedger;

namespace ZALDERIX.UX.Print.ExpenseLedger.ViewModels
{
    using Query = ZALDERIX.Documents.Reports.Expenses.Revision198711.Query;
    using Domain = ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;
    using ExpenseLedgerOptions = ZALDERIX.Data.PersistenceStores.RoamingOptions.Reports.ExpenseLedger;

    public class PrepareExpenseLedgerViewModel : PrepareReportViewModel<ExpenseLedgerReport>
    {
        private ReportServices Services { get; }
        private DataContextBuilder DataContextBuilder { get; }
        private Query.ExpenseLedgerReportQueryService QueryService { get; }
        
        private ExpenseType _expenseType;
        public ExpenseType ExpenseType
        {
            get => _expenseType;
            set => this.RaiseAndSetIfChanged(ref _expenseType, value);
        }
        
        private SortMode _sortMode;
        public SortMode SortMode
        {
            get => _sortMode;
            set => this.RaiseAndSetIfChanged(ref _sortMode, value);
        }

        public PrepareExpenseLedgerViewModel(ReportServices services, DataContextBuilder dataContextBuilder) : base(dataContextBuilder)
        {
            Services = services ?? throw new System.ArgumentNullException(nameof(services));
            DataContextBuilder = dataContextBuilder ?? throw new System.ArgumentNullException(nameof(dataContextBuilder));
            
            QueryService = new Query.ExpenseLedgerReportQueryService(DataContextBuilder);
        }
        
        /// <summary>
        /// A stored value outside the listed members falls back to date order and to all expense
        /// types.
        /// </summary>
        public void LoadDefaults()
        {
            using var context = DataContextBuilder.GetInstance();
            var sortBy = context.RoamingContext.RoamingStore.Get(ExpenseLedgerOptions.SortBy).ValueOrDefault();
            
            this.SortMode = sortBy switch {
                ExpenseLedgerSortBy.Date => SortMode.Date,
                ExpenseLedgerSortBy.PayeeName => SortMode.Payee,
                _ => SortMode.Date,
            };
            
            this.ExpenseType = context.RoamingContext.RoamingStore.Get(ExpenseLedgerOptions.OfficialOrPrivate).ValueOrDefault() switch {
                ExpenseLedgerOfficialOrPrivate.Official => ExpenseType.Official,
                ExpenseLedgerOfficialOrPrivate.Private => ExpenseType.Private,
                ExpenseLedgerOfficialOrPrivate.OfficialAndPrivate => ExpenseType.All,
                _ => ExpenseType.All,
            };
        }

        /// <summary>
        /// Saving maps any unexpected enum value to date order and OfficialAndPrivate. The query
        /// mapping below throws EnumCaseNotImplementedException for the same values instead, so
        /// such a value fails the render after the defaults were already written.
        /// </summary>
        protected override async Task RenderInternal(CancellationToken ct)
        {
            ReportProgressViewModel.Status = StatusMessages.RunningQuery;
            Query.QueryOptions queryOptions;
            Domain.ExpenseLedgerReport queryResult;
            {
                using var context = DataContextBuilder.GetInstance();
                var roamingStore = context.RoamingContext.RoamingStore;
                
                // For example, SortMode.Payee is saved as ExpenseLedgerSortBy.PayeeName and later
                // queried as Query.SortBy.PayeeName.
                ExpenseLedgerSortBy sortBy = this.SortMode switch {
                    SortMode.Date => ExpenseLedgerSortBy.Date,
                    SortMode.Payee => ExpenseLedgerSortBy.PayeeName,
                    _ => ExpenseLedgerSortBy.Date,
                };
                roamingStore.Set(ExpenseLedgerOptions.SortBy, sortBy);
                
                // ExpenseType.All becomes OfficialAndPrivate when saved and Both in the query
                // options.
                ExpenseLedgerOfficialOrPrivate f = this.ExpenseType switch {
                    ExpenseType.Official => ExpenseLedgerOfficialOrPrivate.Official,
                    ExpenseType.Private => ExpenseLedgerOfficialOrPrivate.Private,
                    ExpenseType.All => ExpenseLedgerOfficialOrPrivate.OfficialAndPrivate,
                    _ => ExpenseLedgerOfficialOrPrivate.OfficialAndPrivate,
                };
                roamingStore.Set(ExpenseLedgerOptions.OfficialOrPrivate, f);
            }
            
            // The range comes from the base class's range selector and goes into the query
            // unchanged.
            var fromDate = RangeSelectorViewModel.FromDate;
            var toDate = RangeSelectorViewModel.ToDate;
            var sortByParam = this.SortMode switch {
                SortMode.Date => Query.SortBy.Date,
                SortMode.Payee => Query.SortBy.PayeeName,
                _ => throw new EnumCaseNotImplementedException(this.SortMode)
            };
            var officialOrPrivateParam = this.ExpenseType switch {
                ExpenseType.Official => Domain.ReportOfficialOrPrivate.Official,
                ExpenseType.Private => Domain.ReportOfficialOrPrivate.Private,
                ExpenseType.All => Domain.ReportOfficialOrPrivate.Both,
                _ => throw new EnumCaseNotImplementedException(this.ExpenseType),
            };
            queryOptions = new Query.QueryOptions(fromDate, toDate, sortByParam, officialOrPrivateParam);
            queryResult = await this.QueryService.GenerateReport(queryOptions, ct);
            // No title is passed here; the report gets only the services and the query result.
            Report = new ExpenseLedgerReport(Services, queryResult);

            ReportProgressViewModel.RegisterReport(Report);
            await this.Report.Render(ct);
        }
    }
}
