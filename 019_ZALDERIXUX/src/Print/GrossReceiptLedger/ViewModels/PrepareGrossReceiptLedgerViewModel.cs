/*
 * Prepares the gross receipts ledger: the view model holds the user's choices for sort order,
 * official/private invoice source, federal duty district filter and inclusion of invoices with
 * unset district codes. LoadDefaults fills these choices from the roaming store, and the district
 * selector dialog updates the chosen code through a subscription made in the constructor. On
 * render, the current choices are written back to the roaming store, then turned into query
 * options by GetQueryOptions. The query result is then built into a report, registered with the
 * progress view model and rendered.
 */
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.GrossReceiptsLedger;
using ZALDERIX.UX.Components.FederalDutyDistrictSelector;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Query;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DynamicData.Kernel;
using ReactiveUI;
using RoamingStore = ZALDERIX.Data.PersistenceStores.RoamingStore;
using RoamingOptions = ZALDERIX.Data.PersistenceStores.RoamingOptions;
using GrossReceiptsDomain = ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain;

namespace ZALDERIX.UX.Print.GrossReceiptLedger.ViewModels
{
    public sealed class PrepareGrossReceiptLedgerViewModel : PrepareReportViewModel<GrossReceiptsLedgerReport>
    {
        private ReportServices Services { get; }
        private DataContextBuilder DataContextBuilder { get; }
        private GrossReceiptsLedgerReportQueryService QueryService { get; }

        private SortMode _sortMode;
        public SortMode SortMode { get => _sortMode; set => this.RaiseAndSetIfChanged(ref _sortMode, value); }

        private OfficialOrPrivate _officialOrPrivate;
        public OfficialOrPrivate OfficialOrPrivate
        {
            get => _officialOrPrivate;
            set => this.RaiseAndSetIfChanged(ref _officialOrPrivate, value);
        }

        private bool _enableDutyDistrictCodeSelection;
        public bool EnableDutyDistrictCodeSelection
        {
            get => _enableDutyDistrictCodeSelection;
            set => this.RaiseAndSetIfChanged(ref _enableDutyDistrictCodeSelection, value);
        }

        /// <summary>
        /// The setter is private. The code changes only through LoadDefaults or a committed
        /// selector dialog, and each change also raises a change notice for
        /// SelectedDutyDistrictCodeIsNotUnset, which is derived from it.
        /// </summary>
        private string? _selectedDutyDistrictCode;
        public string? SelectedDutyDistrictCode
        {
            get => _selectedDutyDistrictCode;
            private set
            {
                this.RaiseAndSetIfChanged(ref _selectedDutyDistrictCode, value);
                this.RaisePropertyChanged(nameof(SelectedDutyDistrictCodeIsNotUnset));
            }
        }

        public bool SelectedDutyDistrictCodeIsNotUnset => SelectedDutyDistrictCode != null;

        private bool _includeInvoicesWithUnsetCodes;
        public bool IncludeInvoicesWithUnsetCodes
        {
            get => _includeInvoicesWithUnsetCodes;
            set => this.RaiseAndSetIfChanged(ref _includeInvoicesWithUnsetCodes, value);
        }

        public PrepareGrossReceiptLedgerViewModel(
            ReportServices services,
            DataContextBuilder dataContextBuilder,
            GrossReceiptsLedgerReportQueryService queryService) : base(dataContextBuilder)
        {
            Services = services ?? throw new ArgumentNullException(nameof(services));
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            QueryService = queryService ?? throw new ArgumentNullException(nameof(queryService));

            // DutyDistrictSelectorViewModel is set by its property initializer before this
            // constructor body runs, so it can be subscribed to here. A response with no value
            // leaves the code unchanged. A response whose value is empty sets the code to null.
            DutyDistrictSelectorViewModel.DialogBoxBehavior.ResponseCommitted.Subscribe(dialogOpt =>
            {
                if (dialogOpt.HasValue)
                {
                    SelectedDutyDistrictCode = dialogOpt.Value.AsNullable()?.Code;
                }
            });
        }

        public DutyDistrictSelectorViewModel DutyDistrictSelectorViewModel { get; } =
            new DutyDistrictSelectorViewModel();

        /// <summary>
        /// Each stored setting is read as an optional and passed through ValueOrDefault. A missing
        /// or unmapped sort or source setting falls back to PaidDate or Official, and missing
        /// booleans come out as false.
        /// </summary>
        public void LoadDefaults()
        {
            using var context = DataContextBuilder.GetInstance();

            var store = context.RoamingContext.RoamingStore;

            SortMode = store.Get<RoamingOptions.Reports.GrossReceipts.GrossReceiptsSortBy>(
                    RoamingOptions.Reports.GrossReceipts.SortBy)
                    .ValueOrDefault() switch
            {
                RoamingOptions.Reports.GrossReceipts.GrossReceiptsSortBy.PaymentDate => SortMode.PaidDate,
                RoamingOptions.Reports.GrossReceipts.GrossReceiptsSortBy.ClientName => SortMode.ClientName,
                RoamingOptions.Reports.GrossReceipts.GrossReceiptsSortBy.FirmName => SortMode.FirmName,
                _ => SortMode.PaidDate
            };

            OfficialOrPrivate = store
                .Get<RoamingOptions.Reports.GrossReceipts.GrossReceiptsIncludeInvoicesFrom>(RoamingOptions.Reports
                    .GrossReceipts.IncludeInvoicesFrom)
                .ValueOrDefault() switch
            {
                RoamingOptions.Reports.GrossReceipts.GrossReceiptsIncludeInvoicesFrom.Official => OfficialOrPrivate.Official,
                RoamingOptions.Reports.GrossReceipts.GrossReceiptsIncludeInvoicesFrom.Private => OfficialOrPrivate.Private,
                RoamingOptions.Reports.GrossReceipts.GrossReceiptsIncludeInvoicesFrom.OfficialAndPrivate => OfficialOrPrivate.OfficialAndPrivate,
                _ => OfficialOrPrivate.Official
            };

            EnableDutyDistrictCodeSelection = store
                .Get<bool>(RoamingOptions.Reports.GrossReceipts.FilterSpecificFederalDutyDistrict)
                .ValueOrDefault();

            // A missing stored district yields a null code. The selector is then told to select
            // null, and the filter is shown as unset.
            var districtCode = store
                .Get<FederalDistrict>(RoamingOptions.Reports.GrossReceipts.FederalDutyDistrictCode)
                .AsNullable()?
                .Code;

            // Both the selector dialog and this view model's own code are given the same value, so
            // they agree after loading.
            DutyDistrictSelectorViewModel.Select(districtCode);
            SelectedDutyDistrictCode = districtCode;

            IncludeInvoicesWithUnsetCodes = store
                .Get<bool>(RoamingOptions.Reports.GrossReceipts.IncludeUnsetDutyDistricts)
                .ValueOrDefault();
        }

        /// <summary>
        /// Unlike LoadDefaults and RenderInternal, which fall back to defaults, this method throws
        /// EnumCaseNotImplementedException for any sort mode or source value it does not map.
        /// </summary>
        public QueryOptions GetQueryOptions()
        {
            var fromDate = RangeSelectorViewModel.FromDate;
            var toDate = RangeSelectorViewModel.ToDate;

            var sortBy = SortMode switch
            {
                SortMode.PaidDate => SortBy.PaymentDate,
                SortMode.ClientName => SortBy.ClientName,
                SortMode.FirmName => SortBy.FirmName,
                _ => throw new EnumCaseNotImplementedException(SortMode)
            };

            var officialOrPrivate = OfficialOrPrivate switch
            {
                OfficialOrPrivate.Official => GrossReceiptsDomain.OfficialOrPrivate.Official,
                OfficialOrPrivate.Private => GrossReceiptsDomain.OfficialOrPrivate.Private,
                OfficialOrPrivate.OfficialAndPrivate => GrossReceiptsDomain.OfficialOrPrivate.OfficialAndPrivate,
                _ => throw new EnumCaseNotImplementedException(OfficialOrPrivate)
            };

            // A district filter is passed only when the source is Official and selection is
            // enabled; otherwise it is null. The second argument is true whenever no code is
            // chosen. For example, a null code with IncludeInvoicesWithUnsetCodes false still
            // passes true, while code "X" with the flag false passes false.
            var dutyDistrictOptions = OfficialOrPrivate == OfficialOrPrivate.Official &&
                                      this.EnableDutyDistrictCodeSelection
                ? new FederalDutyDistrictOptions(SelectedDutyDistrictCode
                                               , SelectedDutyDistrictCode == null || IncludeInvoicesWithUnsetCodes)
                : null;

            return new QueryOptions(
                fromDate,
                toDate,
                sortBy,
                officialOrPrivate,
                federalDutyDistrictOptions: dutyDistrictOptions);
        }

        protected override async Task RenderInternal(CancellationToken ct)
        {
            // The lease is disposed only when the method ends, after the awaited query and render,
            // so the store stays usable for all the writes below.
            using var lease = DataContextBuilder.GetInstance();

            ReportProgressViewModel.Status = ReportProgress.ViewModels.StatusMessages.RunningQuery;

            var store = lease.RoamingContext.RoamingStore;

            // This mirrors the mapping in LoadDefaults in reverse, so a saved sort mode is read
            // back as the same SortMode next time.
            var sortBy = SortMode switch
            {
                SortMode.PaidDate => RoamingOptions.Reports.GrossReceipts.GrossReceiptsSortBy.PaymentDate,
                SortMode.ClientName => RoamingOptions.Reports.GrossReceipts.GrossReceiptsSortBy.ClientName,
                SortMode.FirmName => RoamingOptions.Reports.GrossReceipts.GrossReceiptsSortBy.FirmName,
                _ => RoamingOptions.Reports.GrossReceipts.GrossReceiptsSortBy.PaymentDate
            };

            store.Set(RoamingOptions.Reports.GrossReceipts.SortBy, sortBy);

            var includeInvoicesFrom = OfficialOrPrivate switch
            {
                OfficialOrPrivate.Official => RoamingOptions.Reports.GrossReceipts.GrossReceiptsIncludeInvoicesFrom.Official,
                OfficialOrPrivate.Private => RoamingOptions.Reports.GrossReceipts.GrossReceiptsIncludeInvoicesFrom.Private,
                OfficialOrPrivate.OfficialAndPrivate => RoamingOptions.Reports.GrossReceipts.GrossReceiptsIncludeInvoicesFrom.OfficialAndPrivate,
                _ => RoamingOptions.Reports.GrossReceipts.GrossReceiptsIncludeInvoicesFrom.Official
            };

            store.Set(RoamingOptions.Reports.GrossReceipts.IncludeInvoicesFrom, includeInvoicesFrom);

            // District settings are saved only for Official, matching GetQueryOptions, which uses
            // them only then. When selection is disabled, only the disabled flag is written, and
            // any earlier stored code and include-unset flag stay in the store.
            if (OfficialOrPrivate == OfficialOrPrivate.Official)
            {
                lease.RoamingContext.RoamingStore
                     .Set(RoamingOptions.Reports.GrossReceipts.FilterSpecificFederalDutyDistrict,
                          this.EnableDutyDistrictCodeSelection);

                if (this.EnableDutyDistrictCodeSelection)
                {
                    lease.RoamingContext.RoamingStore
                        .Set(RoamingOptions.Reports.GrossReceipts.FederalDutyDistrictCode,
                             FederalDistricts.GetFederalDistrictFromCode(SelectedDutyDistrictCode));

                    lease.RoamingContext.RoamingStore
                        .Set(RoamingOptions.Reports.GrossReceipts.IncludeUnsetDutyDistricts,
                             IncludeInvoicesWithUnsetCodes);
                }
            }

            // Preferences are saved before GetQueryOptions runs. If it throws on an unmapped enum
            // value, the writes above have already been made and no report is built.
            var queryResult = await QueryService.GenerateReport(GetQueryOptions(), ct);

            // Report is replaced by a new instance and registered before its Render is awaited
            // with the same cancellation token.
            Report = new GrossReceiptsLedgerReport(Services, queryResult);
            ReportProgressViewModel.RegisterReport(Report);

            await Report.Render(ct);
        }
    }
}
