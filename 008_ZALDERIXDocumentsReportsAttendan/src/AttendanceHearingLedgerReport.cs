/*
 * The extended attendance information ledger: the reporter and period, and one item per hearing,
 * paged with page and running totals.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using ZALDERIX.Documents.Core;

namespace ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Domain
{
	public sealed record Header(string NameOfReporter, DateTime StartDate, DateTime EndDate);

	public sealed class AttendanceHearingLedgerReport
	{
		public Header Header { get; }
		public IImmutableList<Item> Items { get; }

		public AttendanceHearingLedgerReport(Header header, IEnumerable<Item> items)
		{
			Header = header ?? throw new ArgumentNullException(nameof(header));
			Items = items?.ToImmutableList() ?? throw new ArgumentNullException(nameof(items));
		}

		public IEnumerable<ILedgerPage<Item, Accumulable>> GetPages(int itemsPerPage) =>
			LedgerPage.GetPages<Item, Accumulable>(Items, itemsPerPage);
	}
}
