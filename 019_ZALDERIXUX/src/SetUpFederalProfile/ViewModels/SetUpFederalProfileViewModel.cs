/*
 * Edits the federal profile kept in roaming settings: duty district, duty station and tour of
 * duty. The constructor builds the district list and the OK and Cancel commands. Load must then be
 * called to apply validation options and to fill the fields from stored values. OK is enabled only
 * while DutyDistrictRequirementNotMet is false. When a district is required, Load keeps that flag
 * in step with the selection. OK writes all three settings and closes with true; Cancel closes
 * with false. DutyDistrictViewItem wraps a district, and its shared Blank item stands for no
 * selection.
 */
using DynamicData.Kernel;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain;

namespace ZALDERIX.UX.SetUpFederalProfile.ViewModels
{
    public sealed class SetUpFederalProfileViewModel : UXViewModel, IHasCloseViewBehavior
    {
        private DataContextBuilder DataContextBuilder { get; }
        public CloseViewBehavior CloseViewBehavior { get; }
        public DialogBoxBehavior<bool> DialogBoxBehavior { get; }

        /// <summary>
        /// Holds the selection subscription that Load creates; Load disposes it first on every
        /// call.
        /// </summary>
        private readonly RecyclingCompositeDisposable _subscriptions = new RecyclingCompositeDisposable();

        private DutyDistrictViewItem? _selectedDutyDistrict;
        public IReadOnlyList<DutyDistrictViewItem> DutyDistricts { get; }
        public DutyDistrictViewItem? SelectedDutyDistrict
        {
            get => _selectedDutyDistrict;
            set => this.RaiseAndSetIfChanged<SetUpFederalProfileViewModel, DutyDistrictViewItem?>(ref _selectedDutyDistrict, value);
        }

        private bool _dutyDistrictRequirementNotMet;
        public bool DutyDistrictRequirementNotMet
        {
            get => _dutyDistrictRequirementNotMet;
            private set => this.RaiseAndSetIfChanged<SetUpFederalProfileViewModel, bool>(ref _dutyDistrictRequirementNotMet, value);
        }

        private string? _dutyStation;
        public string? DutyStation
        {
            get => _dutyStation;
            set => this.RaiseAndSetIfChanged<SetUpFederalProfileViewModel, string?>(ref _dutyStation, value);
        }

        private bool _tourOfDuty;
        public bool TourOfDuty
        {
            get => _tourOfDuty;
            set => this.RaiseAndSetIfChanged<SetUpFederalProfileViewModel, bool>(ref _tourOfDuty, value);
        }

        public ReactiveCommand<Unit, Unit> OkCommand { get; }
        public ReactiveCommand<Unit, Unit> CancelCommand { get; }

        public SetUpFederalProfileViewModel(DataContextBuilder dataContextBuilder)
        {
            DataContextBuilder = dataContextBuilder;
            CloseViewBehavior = new CloseViewBehavior();
            DialogBoxBehavior = new DialogBoxBehavior<bool>(CloseViewBehavior);

            // Blank is added before the sorted districts, so it always heads the list no matter
            // how the names sort.
            var dutyDistricts = new List<DutyDistrictViewItem>() { DutyDistrictViewItem.Blank };
            dutyDistricts.AddRange(FederalDistricts.GetEnumerable().Select(fd => new DutyDistrictViewItem { FederalDistrict = fd }).OrderBy(fd => fd.BriefName));
            DutyDistricts = new System.Collections.ObjectModel.Collection<DutyDistrictViewItem>(dutyDistricts);

            // Unless Load subscribes to the selection, this flag keeps its current value. On a
            // fresh instance that value is false, so OK starts enabled.
            var dutyDistrictRequirementMet = this
                .WhenAnyValue(vm => vm.DutyDistrictRequirementNotMet)
                .Select(notMet => !notMet);

            OkCommand = ReactiveCommand.Create(() =>
            {
                using (var dataContext = dataContextBuilder.GetInstance())
                {
                    // Stores the district of whatever item is selected.
                    dataContext.RoamingContext.RoamingStore.Set(RoamingOptions.FederalDistrictInformation.DutyDistrict, SelectedDutyDistrict!.FederalDistrict);
                    // A null duty station is saved as an empty string, and any surrounding
                    // whitespace is trimmed before saving.
                    dataContext.RoamingContext.RoamingStore.Set(RoamingOptions.FederalDistrictInformation.DutyStation, DutyStation?.Trim() ?? string.Empty);
                    dataContext.RoamingContext.RoamingStore.Set(RoamingOptions.FederalDistrictInformation.TourOfDuty, TourOfDuty);
                }
                // The response is committed only after the data context has been disposed.
                DialogBoxBehavior.CommitResponseAndClose(true);
            }, dutyDistrictRequirementMet);
            CancelCommand = ReactiveCommand.Create(() =>
            {
                DialogBoxBehavior.CommitResponseAndClose(false);
            });
        }

        public void Load(ValidationOptions options)
        {
            _subscriptions.Dispose();

            if (options.RequireDutyDistrict)
            {
                // WhenAnyValue emits the current value on subscribe, so the flag is computed at
                // once. It then follows each change. For example, a null or Blank selection sets
                // NotMet to true and disables OK.
                this
                    .WhenAnyValue(vm => vm.SelectedDutyDistrict)
                    .Subscribe(dd => DutyDistrictRequirementNotMet = dd is null || (dd is not null && dd == DutyDistrictViewItem.Blank))
                    .DisposeWith(_subscriptions);
            }

            // The subscription above exists before the selection is assigned below, so the
            // assignment updates the flag.
            using var dataContext = DataContextBuilder.GetInstance();

            var dd = dataContext.RoamingContext.RoamingStore.Get(RoamingOptions.FederalDistrictInformation.DutyDistrict);
            if (dd.HasValue)
            {
                // The stored district is matched by equality against the items built in the
                // constructor.
                SelectedDutyDistrict = DutyDistricts.First(d => d.FederalDistrict == dd.Value);
            }
            else
            {
                // When no district is stored, a free-text district name is used instead, resolved
                // through FuzzyMatchName. If that match comes back null, Blank, whose district is
                // null and which sits first, is the item found.
                var userProvidedDistrictName = dataContext.RoamingContext.RoamingStore.Get(RoamingOptions.FederalDistrictInformation.UserProvidedDutyDistrictName);
                if (userProvidedDistrictName.HasValue)
                {
                    SelectedDutyDistrict = DutyDistricts.First(d => d.FederalDistrict == FederalDistricts.FuzzyMatchName(userProvidedDistrictName.Value));
                }
                else
                {
                    SelectedDutyDistrict = DutyDistrictViewItem.Blank;
                }
            }

            // Missing settings fall back to an empty duty station and a false tour of duty.
            DutyStation = dataContext.RoamingContext.RoamingStore.Get(RoamingOptions.FederalDistrictInformation.DutyStation).ValueOr(() => string.Empty);
            TourOfDuty = dataContext.RoamingContext.RoamingStore.Get(RoamingOptions.FederalDistrictInformation.TourOfDuty).ValueOr(() => false);
        }
    }

    public sealed class DutyDistrictViewItem : UXViewModel
    {
        /// <summary>
        /// Holds a null district despite the required property, so every display property below
        /// falls back to an empty string.
        /// </summary>
        public readonly static DutyDistrictViewItem Blank = new DutyDistrictViewItem { FederalDistrict = null! };

        public required FederalDistrict FederalDistrict { init; get; }

        public string Code => FederalDistrict?.Code ?? string.Empty;
        public string BriefName => FederalDistrict?.BriefName ?? string.Empty;
        public string FormalName => FederalDistrict?.FormalName ?? string.Empty;

        /// <summary>
        /// Blank renders as empty text; any other item renders as the brief name followed by the
        /// formal name in parentheses.
        /// </summary>
        public override string ToString()
        {
            return FederalDistrict is null
                ? string.Empty
                : $"{BriefName} ({FormalName})";
        }
    }
}
