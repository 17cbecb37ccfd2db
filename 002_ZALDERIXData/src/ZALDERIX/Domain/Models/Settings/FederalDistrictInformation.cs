/*
 * Holds a duty assignment as an immutable record whose three required init properties must be set
 * in any object initializer, unless the parameterless constructor supplies the defaults; modified
 * copies come from with expressions.
 */
using System.Diagnostics.CodeAnalysis;
using DynamicData.Kernel;
using ZALDERIX.Data;

namespace ZALDERIX.Domain.Models.Settings;

/// <summary>
/// Information about a federal district and duty station.
/// </summary>
public sealed record FederalDistrictInformation
{
    /// <summary>
    /// The federal district of the duty assignment, if any.
    /// </summary>
    public required Optional<FederalDistrict> DutyDistrict { get; init; }

    /// <summary>
    /// The duty station.
    /// </summary>
    public required string DutyStation { get; init; }

    /// <summary>
    /// Whether the assignment is a tour of duty.
    /// </summary>
    public required bool TourOfDuty { get; init; }

    /// <summary>
    /// Creates a FederalDistrictInformation with no district, an empty duty station and no tour of duty.
    /// </summary>
    [SetsRequiredMembers]
    public FederalDistrictInformation()
    {
        // None means no district is set, so it stays distinct from any actual FederalDistrict
        // value.
        DutyDistrict = Optional<FederalDistrict>.None;
        // An empty string rather than null keeps the non-nullable DutyStation valid.
        DutyStation = string.Empty;
        TourOfDuty = false;
    }
}
