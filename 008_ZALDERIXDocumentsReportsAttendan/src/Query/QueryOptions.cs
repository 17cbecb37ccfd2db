using System;

namespace ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Query
{
	/// <summary>
	/// The period of the ledger, both days included; it may not end before it starts.
	/// </summary>
	public sealed record QueryOptions
	{
		public DateTime FromDate { get; }
		public DateTime ToDate { get; }

		public QueryOptions(DateTime fromDate, DateTime toDate)
		{
			if (toDate < fromDate)
				throw new ArgumentException("End date cannot begin before the start date.");
			(FromDate, ToDate) = (fromDate, toDate);
		}
	}
}
