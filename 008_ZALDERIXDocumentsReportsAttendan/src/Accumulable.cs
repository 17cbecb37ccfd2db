using ZALDERIX.Documents.Core;

namespace ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Domain
{
	/// <summary>
	/// The summed columns of the ledger: estimated ordinary and realtime pages and hours.
	/// </summary>
	public sealed record Accumulable(int EstimatedOrdinaryPages, int EstimatedRealtimePages, decimal Hours)
		: IAccumulable<Accumulable>
	{
		public Accumulable() : this(0, 0, 0M) { }

		public Accumulable Add(Accumulable other) =>
			new(EstimatedOrdinaryPages + other.EstimatedOrdinaryPages,
				EstimatedRealtimePages + other.EstimatedRealtimePages,
				Hours + other.Hours);
	}
}
