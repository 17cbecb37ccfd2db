/*
 * One court appearance on a ledger day: where, before whom, the realtime pages and the hours,
 * split by judge kind and by whether the reporter was official or a substitute.
 */
namespace ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain;

using Core;

public sealed record Appearance(
    string Location,
    string Judge,
    int RealtimePages,
    decimal JudgeOfficial,
    decimal JudgeSubstitute,
    decimal MagistrateOfficial,
    decimal MagistrateSubstitute,
    decimal OtherOfficial,
    decimal OtherSubstitute)
{
    public Appearance() : this(string.Empty, string.Empty, 0, 0M, 0M, 0M, 0M, 0M, 0M) { }

    public decimal Total =>
        JudgeOfficial + JudgeSubstitute + MagistrateOfficial + MagistrateSubstitute + OtherOfficial + OtherSubstitute;

    public bool IsEmpty =>
        string.IsNullOrWhiteSpace(Location) && string.IsNullOrWhiteSpace(Judge) && RealtimePages == 0 && Total == 0M;

    public AppearanceAccumulable GetAccumulable() =>
        new(RealtimePages, JudgeOfficial, JudgeSubstitute, MagistrateOfficial, MagistrateSubstitute,
            OtherOfficial, OtherSubstitute, Total);
}

public sealed record AppearanceAccumulable(
    int RealtimePages,
    decimal JudgeOfficial,
    decimal JudgeSubstitute,
    decimal MagistrateOfficial,
    decimal MagistrateSubstitute,
    decimal OtherOfficial,
    decimal OtherSubstitute,
    decimal Total) : IAccumulable<AppearanceAccumulable>
{
    public AppearanceAccumulable() : this(0, 0M, 0M, 0M, 0M, 0M, 0M, 0M) { }

    public AppearanceAccumulable Add(AppearanceAccumulable other) =>
        new(RealtimePages + other.RealtimePages,
            JudgeOfficial + other.JudgeOfficial,
            JudgeSubstitute + other.JudgeSubstitute,
            MagistrateOfficial + other.MagistrateOfficial,
            MagistrateSubstitute + other.MagistrateSubstitute,
            OtherOfficial + other.OtherOfficial,
            OtherSubstitute + other.OtherSubstitute,
            Total + other.Total);
}
