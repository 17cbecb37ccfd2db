/*
 * Positional record whose properties hold one hearing entry. It satisfies the ledger item contract
 * by reducing itself to an Accumulable built only from its page estimates and hours, so the date,
 * times, place, judge, case and notes never reach the totals.
 */
using System;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Domain
{
	/// <summary>
	/// A single item in the ledger.
	/// </summary>
	/// <param name="Date">The date of the hearing.</param>
	/// <param name="StartTime">The start time of the hearing.</param>
	/// <param name="EndTime">The end time of the hearing.</param>
	/// <param name="PlaceOfAttendance">The place of attendance.</param>
	/// <param name="Judge">The name of the court employee.</param>
	/// <param name="CaseNumber">The case number.</param>
	/// <param name="CaseCaption">The case caption.</param>
	/// <param name="ProceedingsType">The type of proceedings.</param>
	/// <param name="EstimatedOrdinaryPages">The number of ordinary pages.</param>
	/// <param name="EstimatedRealtimePages">The number of real-time pages.</param>
	/// <param name="Hours">The hours</param>
	/// <param name="Notes">The notes.</param>
	public sealed record  Item (DateOnly Date,
							   ClockTime? StartTime,
							   ClockTime? EndTime,
							   string PlaceOfAttendance,
							   string Judge,
							   string CaseNumber,
							   string CaseCaption,
							   string ProceedingsType,
							   int EstimatedOrdinaryPages,
							   int EstimatedRealtimePages,
							   decimal Hours,
							   string Notes) : Core.ILedgerItem<Accumulable>
	{
		
		/// <summary>
		/// Chains to the primary constructor with the default date, null times and strings, and
		/// zero counts, so an item built this way adds nothing to totals.
		/// </summary>
		public Item() : this(default(DateOnly), null, null, null, null, null, null, null, 0, 0, 0, null) { }

		/// <summary>
		/// Builds a new Accumulable on each call from ordinary pages, realtime pages and hours, in
		/// that order; for example, 40, 12 and 2.5 give Accumulable(40, 12, 2.5).
		/// </summary>
		public Accumulable GetAccumulable () => new Accumulable(this.EstimatedOrdinaryPages, this.EstimatedRealtimePages, this.Hours);
	}
}
