/*
 * Wraps an optional federal district for display and falls back to "(unset)" or empty strings when
 * none is held; the shared Blank instance stands for choosing no district. ToString supplies the
 * text that the selector's search matches.
 */
using DynamicData.Kernel;
using ZALDERIX.Data;
using ZALDERIX.Domain;

namespace ZALDERIX.UX.Components.FederalDutyDistrictSelector;

public sealed class DutyDistrictViewItem : UXViewModel
{
    public static readonly DutyDistrictViewItem Blank
        = new DutyDistrictViewItem ()
          {
              FederalDistrict = Optional<FederalDistrict>.None
          };

    public required Optional<FederalDistrict> FederalDistrict
    {
        get;
        init;
    }

    public string Code => FederalDistrict.AsNullable()?.Code ?? "(unset)";

    public string BriefName => FederalDistrict.AsNullable()?.BriefName ?? string.Empty;

    public string FormalName => FederalDistrict.AsNullable()?.FormalName ?? string.Empty;

    public override string ToString()
        => FederalDistrict.HasValue ? $"{Code} {BriefName} ({FormalName})" : "(unset)";
}
