/*
 * Lets the user choose whether the accounts-receivable ledger includes official invoices, private
 * invoices or both, and remembers that choice in the roaming store. LoadDefaults reads the stored
 * choice into OfficialOrPrivate. RenderInternal first writes the current choice back and then
 * queries with it, so the next LoadDefaults restores the last rendered choice. Each store access
 * opens its own data context and disposes it when done.
 */
using System;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;
using DynamicData.Kernel;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using static ZALDERIX.Data.PersistenceStores.RoamingOptions.Reports.AccountsReceivable;
using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Query;
using ZALDERIX.Domain;
using ZALDERIX.ReportGen;
using ZALDERIX.UX.Print.RangeSelector.ViewModels;

namespace ZALDERIX.UX.Print.AccountsReceivableLedger.ViewModels
{
    public class PrepareAccountsReceivableLedgerViewModel : PrepareReportViewModel<AccountsReceivableLedgerReport>
    {

        #region Services

        private DataContextBuilder DataContextBuilder { get; }

        private ReportServices Services { get; }

        #endregion

        #region Constructor

        public PrepareAccountsReceivableLedgerViewModel(DataContextBuilder dataContextBuilder, ReportServices services) : base(dataContextBuilder)
        {
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            Services = services ?? throw new ArgumentNullException(nameof(services));
        }

        #endregion

        #region UI Properties

        /// <summary>
        /// Drives both the stored setting and the query filter. RaiseAndSetIfChanged notifies the
        /// UI only when the value actually changes.
        /// </summary>
        private OfficialOrPrivate _officialOrPrivate;
        public OfficialOrPrivate OfficialOrPrivate
        {
            get => _officialOrPrivate;
            set => this.RaiseAndSetIfChanged(ref _officialOrPrivate, value);
        }

        #endregion

        /// <summary>
        /// Call this before showing the view so the selection starts from the saved setting.
        /// </summary>
        public void LoadDefaults()
        {
            using var ctx = DataContextBuilder.GetInstance();
            var store = ctx.RoamingContext.RoamingStore;

            // A missing setting yields the enum default, which the switch below maps to Official
            // along with any other unmatched value.
            var from = store.Get<AccountsReceivableIncludeInvoicesFrom>(IncludeInvoicesFrom).ValueOrDefault();

            OfficialOrPrivate = from switch
            {
                AccountsReceivableIncludeInvoicesFrom.Official => OfficialOrPrivate.Official,
                AccountsReceivableIncludeInvoicesFrom.Private => OfficialOrPrivate.Private,
                AccountsReceivableIncludeInvoicesFrom.OfficialAndPrivate => OfficialOrPrivate.OfficialAndPrivate,
                _ => OfficialOrPrivate.Official
            };
        }

        #region Report Rendering

        protected override async Task RenderInternal(CancellationToken ct)
        {
            {
                using var ctx = DataContextBuilder.GetInstance();
                var store = ctx.RoamingContext.RoamingStore;

                // Any unmatched selection is stored as CourtOfficial, mirroring how LoadDefaults
                // falls back to Official.
                var from = OfficialOrPrivate switch
                {
                    OfficialOrPrivate.Official => AccountsReceivableIncludeInvoicesFrom.Official,
                    OfficialOrPrivate.Private => AccountsReceivableIncludeInvoicesFrom.Private,
                    OfficialOrPrivate.OfficialAndPrivate => AccountsReceivableIncludeInvoicesFrom.OfficialAndPrivate,
                    _ => AccountsReceivableIncludeInvoicesFrom.Official
                };

                // The choice is saved before the query runs, so it persists even if the query
                // later fails or is cancelled.
                store.Set(IncludeInvoicesFrom, from);
            }
                // creating and running query service
                var queryService = new AccountsReceivableLedgerReportQueryService(DataContextBuilder);

                // Unlike the storage mapping above, this mapping throws
                // EnumCaseNotImplementedException for an unmatched value instead of falling back.
                var officialOrPrivate = OfficialOrPrivate switch
                {
                    OfficialOrPrivate.Official => ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain.OfficialOrPrivate.Official,
                    OfficialOrPrivate.Private => ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain.OfficialOrPrivate.Private,
                    OfficialOrPrivate.OfficialAndPrivate => ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain.OfficialOrPrivate.OfficialAndPrivate,
                    _ => throw new EnumCaseNotImplementedException(OfficialOrPrivate)
                };

                var o = new QueryOptions(officialOrPrivate);

                var report = await queryService
                    .GenerateReport(o, ct);

                // creating report
                Report = new AccountsReceivableLedgerReport(Services, report);

                // registering and rendering
                ReportProgressViewModel.RegisterReport(Report);
                await Report.Render(ct);

        }

        #endregion

    }
}
