/*
 * The summed columns of the attendance ledger: the appearance columns, the time-study hours and
 * the grand total.
 */
namespace ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain;

using Core;

public sealed record Accumulable : IAccumulable<Accumulable>
{
    public Accumulable() : this(new AppearanceAccumulable(), 0M, 0M, 0M, 0M, 0M, 0M, 0M) { }

    public Accumulable(
        AppearanceAccumulable Appearance,
        decimal AdminA,
        decimal AdminB,
        decimal NonSalaryTranscript,
        decimal SalaryTranscript,
        decimal Leave,
        decimal Travel,
        decimal DailyGrandTotal)
    {
        this.AppearanceAccumulable = Appearance;
        this.AdminA = AdminA;
        this.AdminB = AdminB;
        this.NonSalaryTranscript = NonSalaryTranscript;
        this.SalaryTranscript = SalaryTranscript;
        this.Leave = Leave;
        this.Travel = Travel;
        this.Total = DailyGrandTotal;
    }

    public AppearanceAccumulable AppearanceAccumulable { get; }
    public decimal AdminA { get; }
    public decimal AdminB { get; }
    public decimal NonSalaryTranscript { get; }
    public decimal SalaryTranscript { get; }
    public decimal Leave { get; }
    public decimal Travel { get; }

    /// <summary>
    /// The sum of the days' grand totals.
    /// </summary>
    public decimal Total { get; }

    public Accumulable Add(Accumulable other) =>
        new(AppearanceAccumulable.Add(other.AppearanceAccumulable),
            AdminA + other.AdminA,
            AdminB + other.AdminB,
            NonSalaryTranscript + other.NonSalaryTranscript,
            SalaryTranscript + other.SalaryTranscript,
            Leave + other.Leave,
            Travel + other.Travel,
            Total + other.Total);
}
