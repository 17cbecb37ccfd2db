/*
 * One entry in the rate list. It has an optional id, group and database row, and a display Name
 * built from the group and the rate name. Blank is a shared entry with no Id.
 */
using ZALDERIX.Data.Tables.TranscriptRate;
using ZALDERIX.Domain;

namespace ZALDERIX.UX.Edit.Invoices.Common.RateSelector;

public sealed class TranscriptRateSelectorItem : UXViewModel
{
    public static readonly TranscriptRateSelectorItem Blank = new()
    {
        RateName = "Blank",
    };

    public TranscriptRateId? Id { get; init; }
    public string RateName { get; init; } = string.Empty;

    /// <summary>
    /// For example, group "State" and rate "Standard" give "State: Standard". A null group gives
    /// just "Standard".
    /// </summary>
    public string Name => GroupName is {} group ? $"{group}: {RateName}" : RateName;
    public string? GroupName { get; init; }
    public TranscriptRate? DbTranscriptRate { get; init; }

    public override string ToString() => $"Name '{Name}', Id '{Id}'";
}
