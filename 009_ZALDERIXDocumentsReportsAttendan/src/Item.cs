/*
 * Models one day of the ledger as an immutable record. The date-only constructor builds a blank
 * day, DailyTimestudyTotal sums the six hour fields, IsEmpty checks that nothing was recorded, and
 * GetAccumulable passes the figures on for period totals.
 */
namespace ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain;

using Core;
using ZALDERIX.Domain.Models;

public sealed record Item(
    DateOnly Date,
    bool IsWeekendOrHoliday,
    Appearance Appearance,
    decimal? DailyAppearanceTotal,
    decimal AdminA,
    decimal AdminB,
    decimal NonSalaryTranscript,
    decimal SalaryTranscript,
    decimal Leave,
    decimal Travel,
    decimal? DailyGrandTotal) : ILedgerItem<Accumulable>
{
    /// <summary>
    /// Builds a blank day with zero hours, null totals and a new Appearance, so IsEmpty then
    /// depends only on whether that Appearance reports empty.
    /// </summary>
    public Item(DateOnly date)
        : this(
            Date: date,
            IsWeekendOrHoliday: false,
            Appearance: new Appearance(),
            DailyAppearanceTotal: null,
            AdminA: 0M,
            AdminB: 0M,
            NonSalaryTranscript: 0M,
            SalaryTranscript: 0M,
            Leave: 0M,
            Travel: 0M,
            DailyGrandTotal: null)
    {
    }

    /// <summary>
    /// Leaves out the appearance figures. For example, AdminA 2 plus Leave 1.5 gives 3.5.
    /// </summary>
    public decimal DailyTimestudyTotal =>
        AdminA + AdminB + NonSalaryTranscript + SalaryTranscript + Leave + Travel;

    /// <summary>
    /// A weekend or holiday is never empty. A grand total of zero counts as empty, just like null,
    /// but a zero DailyAppearanceTotal does not.
    /// </summary>
    public bool IsEmpty =>
        !this.IsWeekendOrHoliday
        && this.Appearance.IsEmpty
        && this.DailyAppearanceTotal == null
        && this.DailyTimestudyTotal == 0M
        && (this.DailyGrandTotal == null || this.DailyGrandTotal == 0M);

    /// <summary>
    /// A null DailyGrandTotal becomes 0 here, so summing days never meets null.
    /// </summary>
    public Accumulable GetAccumulable() =>
        new Accumulable(
            Appearance: this.Appearance.GetAccumulable(),
            AdminA: AdminA,
            AdminB: AdminB,
            NonSalaryTranscript: NonSalaryTranscript,
            SalaryTranscript: SalaryTranscript,
            Leave: Leave,
            Travel: Travel,
            DailyGrandTotal: this.DailyGrandTotal.GetValueOrDefault());
}
