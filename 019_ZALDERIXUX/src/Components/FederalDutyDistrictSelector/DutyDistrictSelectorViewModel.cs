/*
 * Shows a searchable, sorted list of federal districts plus a blank entry, and returns the chosen
 * district (or none) through a dialog behavior. A DynamicData pipeline feeds the bound
 * DutyDistricts collection from a keyed cache. Editing DistrictSearchText stores an upper-cased
 * copy and fires a refilter signal, so the predicate runs again. OK is enabled only while
 * something is selected, and Cancel always answers with no district.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using ReactiveUI;
using ZALDERIX.Data;

namespace ZALDERIX.UX.Components.FederalDutyDistrictSelector;

public sealed class DutyDistrictSelectorViewModel : UXViewModel, IHasCloseViewBehavior
{
    private readonly ReadOnlyObservableCollection<DutyDistrictViewItem> _dutyDistricts;
    /// <summary>
    /// Keyed by each item's optional district, so the blank item has the None key and items sharing
    /// a district collapse to one entry.
    /// </summary>
    private readonly SourceCache<DutyDistrictViewItem, Optional<FederalDistrict>> _dutyDistrictCache;

    private DutyDistrictViewItem? _selectedDutyDistrict;
    private bool _dutyDistrictRequirementNotMet;
    private string? _districtSearchText;
    /// <summary>
    /// Trimmed, upper-cased copy of the search text that the filter predicate reads; the bound
    /// property keeps the text as typed.
    /// </summary>
    private string? _sanitizedDistrictSearchText;

    public DialogBoxBehavior<Optional<FederalDistrict>> DialogBoxBehavior { get; }

    public CloseViewBehavior CloseViewBehavior { get; } = new(false, null);

    public ReadOnlyObservableCollection<DutyDistrictViewItem> DutyDistricts => _dutyDistricts;

    public DutyDistrictViewItem? SelectedDutyDistrict
    {
        get => _selectedDutyDistrict;
        set => this.RaiseAndSetIfChanged(ref _selectedDutyDistrict, value);
    }

    public bool DutyDistrictRequirementNotMet
    {
        get => _dutyDistrictRequirementNotMet;
        private set => this.RaiseAndSetIfChanged(ref _dutyDistrictRequirementNotMet, value);
    }

    public string? DistrictSearchText
    {
        get => _districtSearchText;
        set => this.RaiseAndSetIfChanged(ref _districtSearchText, value);
    }

    public ReactiveCommand<Unit, Unit> OkayCommand { get; }
    public ReactiveCommand<Unit, Unit> CancelCommand { get; }

    public DutyDistrictSelectorViewModel()
    {
        DialogBoxBehavior = new DialogBoxBehavior<Optional<FederalDistrict>>(CloseViewBehavior, null);

        _dutyDistrictCache = new SourceCache<DutyDistrictViewItem, Optional<FederalDistrict>>(static (item) => item.FederalDistrict);

        // The blank item also sorts first, because its empty BriefName compares below any name.
        var dutyDistricts = new List<DutyDistrictViewItem>([DutyDistrictViewItem.Blank]);
        dutyDistricts.AddRange
        (
            from district in FederalDistricts.GetEnumerable()
            select new DutyDistrictViewItem { FederalDistrict = district }
            into item
            orderby item.BriefName
            select item
        );

        var refilter = new Subject<Unit>();

        _dutyDistrictCache
            .With(dutyDistricts)
            .Connect()
            .Filter(
                    Observable.Return((DutyDistrictViewItem item) => string.IsNullOrWhiteSpace(_sanitizedDistrictSearchText) || item.ToString().ToUpper().Contains(_sanitizedDistrictSearchText)),
                    refilter)
            .Sort(Comparer<DutyDistrictViewItem>.Create(static (x, y) => string.Compare(x.BriefName, y.BriefName)))
            .Bind(out _dutyDistricts, 25)
            .Subscribe();


        // The blank item counts as a selection, so only a null selection disables OK.
        this.WhenAnyValue(vm => vm.SelectedDutyDistrict)
            .Select(static dd => dd is null)
            .Subscribe(ddIsNull => DutyDistrictRequirementNotMet = ddIsNull);

        var dutyDistrictRequirementMet
            = this.WhenAnyValue(vm => vm.DutyDistrictRequirementNotMet)
                  .Select(static notMet => !notMet);

        OkayCommand
            = ReactiveCommand.Create
            (
                () => DialogBoxBehavior.CommitResponseAndClose(SelectedDutyDistrict?.FederalDistrict ?? Optional<FederalDistrict>.None),
                dutyDistrictRequirementMet
            );

        CancelCommand
            = ReactiveCommand.Create(() => DialogBoxBehavior.CommitResponseAndClose(Optional<FederalDistrict>.None));

        this.WhenAnyValue(vm => vm.DistrictSearchText)
            .Subscribe(text =>
            {
                // The field must be updated before the signal, because the predicate reads it when
                // refilter fires.
                _sanitizedDistrictSearchText = text?.Trim()?.ToUpper();
                refilter.OnNext(Unit.Default);
            });
    }

    public void Select(string code)
    {
        // Clearing the search first refilters to the full list, so the code lookup below is not
        // limited by earlier typing.
        DistrictSearchText = string.Empty;
        // A blank code picks the blank item; an unknown code yields null, which leaves the
        // requirement unmet.
        SelectedDutyDistrict =
            string.IsNullOrWhiteSpace(code)
                ? DutyDistrictViewItem.Blank
                : DutyDistricts.FirstOrDefault(dd => dd.Code == code);
    }
}
