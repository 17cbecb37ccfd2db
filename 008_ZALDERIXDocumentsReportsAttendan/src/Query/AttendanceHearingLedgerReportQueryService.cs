/*
 * Lists every hearing of the period, by day and then by start time, with its earliest start and
 * latest end. Day keys are the domain's own DateOnly, stored as text, so days are matched to the
 * period in memory.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Domain;

namespace ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Query
{
	/// <summary>
	/// Builds the attendance hearing ledger from a fresh data context on each call.
	/// </summary>
	public sealed class AttendanceHearingLedgerReportQueryService
	{
		private readonly DataContextBuilder _dataContextBuilder;

		public AttendanceHearingLedgerReportQueryService(DataContextBuilder dataContextBuilder)
		{
			_dataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
		}

		public async Task<AttendanceHearingLedgerReport> GenerateReport(QueryOptions options, CancellationToken ct)
		{
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			using var context = _dataContextBuilder.GetInstance();

			// Every day is loaded, whatever the period, together with its hearings and their time
			// spans. They are read untracked because the report only reads them.
			var days = await context.DbContext.Days
				.AsNoTracking()
				.Include(d => d.Hearings).ThenInclude(h => h.HearingTimeSpans)
				.ToListAsync(ct)
				.ConfigureAwait(false);

			// Both ends of the period are inclusive, and the time of day on the option dates is
			// dropped. For example, a FromDate of 14:00 on the first still includes the first.
			// Within a day, a hearing with no start time sorts by the default time, ahead of those
			// that have one.
			var items = days
				.Where(d => d.EntryDate.ToDateTime() >= options.FromDate.Date && d.EntryDate.ToDateTime() <= options.ToDate.Date)
				.SelectMany(d => d.Hearings.Select(h =>
				{
					// Starts and ends are gathered separately, so a span with only a start still
					// counts toward the earliest start. A hearing with no recorded start or end
					// gets null for that time.
					var starts = h.HearingTimeSpans.Where(s => s.Start.HasValue).Select(s => s.Start.Value).ToList();
					var ends = h.HearingTimeSpans.Where(s => s.End.HasValue).Select(s => s.End.Value).ToList();
					// Missing text fields become empty strings, so the report never holds null
					// text.
					return new Item(
						d.EntryDate,
						starts.Count == 0 ? null : starts.Min(),
						ends.Count == 0 ? null : ends.Max(),
						h.City ?? string.Empty,
						h.JudgeInitials ?? string.Empty,
						h.CaseNumber ?? string.Empty,
						h.CaseCaption ?? string.Empty,
						h.HearingType ?? string.Empty,
						h.OrdinaryPages,
						h.RealtimePages,
						h.Hours,
						h.Notes ?? string.Empty);
				}))
				.OrderBy(i => i.Date.ToDateTime())
				.ThenBy(i => i.StartTime ?? default)
				.ToList();

			// The header keeps the option dates exactly as given, time of day included.
			return new AttendanceHearingLedgerReport(
				new Header(
					context.RoamingContext.PersonalContact.Read().Display.Name.Value.FormattedName,
					options.FromDate,
					options.ToDate),
				items);
		}
	}
}
