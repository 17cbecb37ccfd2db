/*
 * Edits the federal district the user is on duty in, plus a duty station and a tour-of-duty flag,
 * for a settings panel. The constructor builds a fixed list of district choices, led by an Empty
 * entry. Load maps the stored optional district onto one of those entries by Code. Save turns the
 * selection back into an optional district and saves a trimmed station.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReactiveUI;
using ZALDERIX.Domain;
using System.Collections.ObjectModel;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings;
using static ZALDERIX.Domain.OptionExtensions;


namespace ZALDERIX.UX.Settings.ViewModels;


public sealed class FederalDistrictInformationPanelViewModel : SettingsPanelViewModel
{
    public FederalDistrictInformationPanelViewModel(IPersistenceStore<FederalDistrictInformation> federalDistrictInformationPersistenceStore) : base(title: "Federal District Information")
    {
        _ = federalDistrictInformationPersistenceStore ?? throw new ArgumentNullException(nameof(federalDistrictInformationPersistenceStore));
        _federalDistrictInformationPersistenceStore = federalDistrictInformationPersistenceStore;


        // Empty stays at index 0, ahead of the districts sorted by BriefName, and stands for
        // having no duty district.
        List<DutyDistrictViewItem> dutyDistrictVMs = [DutyDistrictViewItem.Empty];
        dutyDistrictVMs.AddRange(FederalDistricts.GetEnumerable().Select(fd => new DutyDistrictViewItem { FederalDistrict = fd }).OrderBy(fd => fd.BriefName));

        DutyDistricts = new ReadOnlyCollection<DutyDistrictViewItem>(dutyDistrictVMs);
    }


    public IReadOnlyList<DutyDistrictViewItem> DutyDistricts { get; }

    private DutyDistrictViewItem _selectedDutyDistrict;
    public DutyDistrictViewItem SelectedDutyDistrict { get => _selectedDutyDistrict; set => this.RaiseAndSetIfChanged(ref _selectedDutyDistrict, value); }

    private string _dutyStation;
    public string DutyStation { get => _dutyStation; set => this.RaiseAndSetIfChanged(ref _dutyStation, value); }

    private bool _tourOfDuty;
    public bool TourOfDuty { get => _tourOfDuty; set => this.RaiseAndSetIfChanged(ref _tourOfDuty, value); }

    private readonly IPersistenceStore<FederalDistrictInformation> _federalDistrictInformationPersistenceStore;

    public override void Load()
    {
        FederalDistrictInformation model = _federalDistrictInformationPersistenceStore.Read();
        
        FederalDistrict fd = model.DutyDistrict.AsNullable();
        // Reusing the item from DutyDistricts makes the selection the same object as a list entry.
        // First throws InvalidOperationException if no entry has the stored Code.
        SelectedDutyDistrict = fd is not null ? DutyDistricts.First(d => d.Code == fd.Code) : DutyDistrictViewItem.Empty;
        DutyStation = model.DutyStation;
        TourOfDuty = model.TourOfDuty;
    }

    public override void Save()
    {
        // Both a null selection and the Empty item give a null district before AsOptional. A
        // DutyStation of "  Room 4 " is saved as "Room 4", and null becomes an empty string.
        FederalDistrictInformation model = new()
        {
            DutyDistrict = (SelectedDutyDistrict?.FederalDistrict).AsOptional(),
            DutyStation = DutyStation?.Trim() ?? string.Empty,
            TourOfDuty = TourOfDuty,
        };

        _federalDistrictInformationPersistenceStore.Write(model);
    }
}


public sealed class DutyDistrictViewItem : UXViewModel
{
    public required FederalDistrict FederalDistrict { get; init; }
    
    /// <summary>
    /// null! satisfies the required init so one shared instance can represent no district; the
    /// fallbacks below give it an empty Code, BriefName and FormalName.
    /// </summary>
    public static readonly DutyDistrictViewItem Empty = new() { FederalDistrict = null! };

    public string Code => FederalDistrict?.Code ?? string.Empty;
    public string BriefName => FederalDistrict?.BriefName ?? string.Empty;
    public string FormalName => FederalDistrict?.FormalName ?? string.Empty;

    /// <summary>
    /// A district with BriefName X and FormalName Y displays as "X (Y)", while Empty displays as an
    /// empty string.
    /// </summary>
    public override string ToString() => FederalDistrict is not null ? $"{BriefName} ({FormalName})" : string.Empty;
}
