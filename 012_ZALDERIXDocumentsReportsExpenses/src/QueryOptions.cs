/*
 * Holds the report parameters: the period, the sort order and the official or private filter, and
 * rejects a period that ends before it starts.
 */
using System;

using ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;

namespace ZALDERIX.Documents.Reports.Expenses.Revision198711.Query;

public sealed record QueryOptions
{
	public DateTime Start { get; }
	public DateTime End { get; }
	public SortBy SortBy { get; }
	public ReportOfficialOrPrivate OfficialOrPrivate { get; }
	
	public QueryOptions(DateTime start, DateTime end, SortBy sortBy, ReportOfficialOrPrivate officialOrPrivate)
	{
		// Equal start and end are accepted and give a single-day report.
		if(end < start)
			throw new ArgumentException("End date cannot begin before the start date.");
		
		Start = start;
		End = end;
		SortBy = sortBy;
		OfficialOrPrivate = officialOrPrivate;
	}
}

public enum SortBy
{
	Date,
	PayeeName
}
