/*
 * Lets the user narrow an orders collections ledger to one federal duty district, restores and
 * saves that choice in the roaming store, and runs the report. LoadDefaults copies the saved flag,
 * district and include-unset setting into the bindable properties and the district selector. The
 * selector's committed dialog responses then update the chosen code. RenderInternal saves the
 * current choices and builds query options with the Orders source through GetQueryOptions. It
 * awaits the query service and builds, registers and renders a TranscriptCollectionsLedgerReport
 * over the base class's date range.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DynamicData.Kernel;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.TranscriptCollectionsLedger;
using ZALDERIX.UX.Components.FederalDutyDistrictSelector;
using ZALDERIX.UX.Print.ReportProgress.ViewModels;
using static ZALDERIX.Data.PersistenceStores.RoamingOptions.Reports.CollectionsLedger;

namespace ZALDERIX.UX.Print.CollectionsLedger.OrdersCollectionsLedger.ViewModels
{
    using Query = ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Query;
    using Domain = ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;

    public sealed class PrepareOrdersCollectionsLedgerViewModel : PrepareReportViewModel<TranscriptCollectionsLedgerReport>
    {
        private ReportServices Services { get; }
        private DataContextBuilder DataContextBuilder { get; }
        /// <summary>
        /// Passed in by the caller and called once per RenderInternal run to produce the ledger
        /// data.
        /// </summary>
        private Query.TranscriptCollectionsLedgerReportQueryService QueryService { get; }

        /// <summary>
        /// Master switch for district filtering: when false, the query gets null district options
        /// and RenderInternal leaves the saved code and include-unset values untouched.
        /// </summary>
        private bool _enableDutyDistrictCodeSelection;
        public bool EnableDutyDistrictCodeSelection {
            get => _enableDutyDistrictCodeSelection;
            set => this.RaiseAndSetIfChanged(ref _enableDutyDistrictCodeSelection, value);
        }
        
        /// <summary>
        /// Null means no district has been chosen; only the selector dialog and LoadDefaults assign
        /// it, hence the private setter.
        /// </summary>
        private string? _selectedDutyDistrictCode;
        public string? SelectedDutyDistrictCode {
            get {
                return this._selectedDutyDistrictCode;
            }
            // Also announces SelectedDutyDistrictCodeIsNotUnset, which is computed from this
            // property and has no field, so bindings to it refresh; the extra notification fires
            // even when the value did not change.
            private set {
                this.RaiseAndSetIfChanged(ref this._selectedDutyDistrictCode, value);
                this.RaisePropertyChanged(nameof(this.SelectedDutyDistrictCodeIsNotUnset));
            }
        }
        
        public bool SelectedDutyDistrictCodeIsNotUnset => this.SelectedDutyDistrictCode is not null;
        
        public DutyDistrictSelectorViewModel DutyDistrictSelectorViewModel { get; } = new();

        /// <summary>
        /// Only affects the query when a code is chosen, because a null code forces include-unset
        /// to true.
        /// </summary>
        private bool _includeInvoicesWithUnsetCodes;
        public bool IncludeInvoicesWithUnsetCodes
        {
            get => _includeInvoicesWithUnsetCodes;
            set => this.RaiseAndSetIfChanged(ref _includeInvoicesWithUnsetCodes, value);
        }

        public PrepareOrdersCollectionsLedgerViewModel(
            ReportServices services,
            DataContextBuilder dataContextBuilder,
            Query.TranscriptCollectionsLedgerReportQueryService queryService) : base(dataContextBuilder)
        {
            Services = services ?? throw new System.ArgumentNullException(nameof(services));
            DataContextBuilder = dataContextBuilder ?? throw new System.ArgumentNullException(nameof(dataContextBuilder));
            QueryService = queryService ?? throw new System.ArgumentNullException(nameof(queryService));
            // An emission without a value is ignored; a committed response whose inner value is
            // empty sets the code to null rather than leaving the old one.
            this.DutyDistrictSelectorViewModel.DialogBoxBehavior.ResponseCommitted
                                              .Subscribe((dialogOpt) => {
                                                  if (dialogOpt.HasValue)
                                                  {
                                                      this.SelectedDutyDistrictCode = dialogOpt.Value.AsNullable()?.Code;
                                                  }
                                              });
        }

        /// <summary>
        /// An unsaved flag comes back as false and a missing district as a null code.
        /// </summary>
        public void LoadDefaults()
        {
            using (var context = this.DataContextBuilder.GetInstance())
            {
                var roamingStore = context.RoamingContext.RoamingStore;
                this.EnableDutyDistrictCodeSelection =
                    roamingStore.Get(FilterSpecificFederalDutyDistrict)
                            .ValueOrDefault();
                var federalDistrict =
                    roamingStore.Get(FederalDutyDistrictCode)
                                .AsNullable()
                                ?.Code;
                // Both the selector and the property get the restored code, so the dialog opens on
                // the district the view model already holds.
                this.DutyDistrictSelectorViewModel.Select(federalDistrict);
                this.SelectedDutyDistrictCode = federalDistrict;
                this.IncludeInvoicesWithUnsetCodes =
                    roamingStore.Get(IncludeUnsetDutyDistricts)
                                .ValueOrDefault();
            }
        }

        /// <summary>
        /// The filter flag is on and the code is null, so the include-unset argument is true even
        /// if the checkbox is false; a chosen code passes the checkbox through unchanged. With the
        /// flag off the district options are null.
        /// </summary>
        public Query.QueryOptions GetQueryOptions()
        {
            return new Query.QueryOptions(
                RangeSelectorViewModel.FromDate,
                RangeSelectorViewModel.ToDate,
                Domain.OrdersOrDeliveries.Orders,
                this.EnableDutyDistrictCodeSelection
                    ? new Query.FederalDutyDistrictOptions(
                          SelectedDutyDistrictCode,
                          SelectedDutyDistrictCode is null || this.IncludeInvoicesWithUnsetCodes)
                    : null);
        }

        protected override async Task RenderInternal(CancellationToken ct)
        {
            // The lease lives until the method returns, spanning the awaited query and render,
            // because it is a using declaration.
            using var lease = this.DataContextBuilder.GetInstance();
            ReportProgressViewModel.Status = StatusMessages.RunningQuery;

            // The flag is saved every run, whereas code and include-unset are saved only while
            // filtering is on, preserving the earlier district when filtering is switched off.
            lease.RoamingContext
                 .RoamingStore
                 .Set(ZALDERIX.Data.PersistenceStores.RoamingOptions.Reports.CollectionsLedger.FilterSpecificFederalDutyDistrict,
                        this.EnableDutyDistrictCodeSelection);
            
            if (this.EnableDutyDistrictCodeSelection)
            {
                // Saves the district object found for the code; LoadDefaults later reads its Code
                // property back.
                lease.RoamingContext
                     .RoamingStore
                     .Set(ZALDERIX.Data.PersistenceStores.RoamingOptions.Reports.CollectionsLedger.FederalDutyDistrictCode,
                         Data.FederalDistricts.GetFederalDistrictFromCode(SelectedDutyDistrictCode));
                
                lease.RoamingContext
                     .RoamingStore
                     .Set(ZALDERIX.Data.PersistenceStores.RoamingOptions.Reports.CollectionsLedger.IncludeUnsetDutyDistricts,
                        IncludeInvoicesWithUnsetCodes);
            }

            // Built from the same properties that were just saved, so stored defaults and the
            // query match.
            var queryResult =
                await this.QueryService.GenerateReport(
                                              this.GetQueryOptions(),
                                              ct);
            // The title uses hyphen-separated two-digit month, two-digit day and four-digit year
            // for both ends of the range.
            this.Report = new TranscriptCollectionsLedgerReport(
                this.Services,
                $"Transcript Orders and Collections {RangeSelectorViewModel.FromDate:MM-dd-yyyy} to {RangeSelectorViewModel.ToDate:MM-dd-yyyy}",
                queryResult);

            ReportProgressViewModel.RegisterReport(Report);
            await this.Report.Render(ct);
        }
    }
}
