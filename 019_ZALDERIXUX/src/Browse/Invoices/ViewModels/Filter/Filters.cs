/*
 * Builds the fixed set of invoice filter ranges, one fresh instance of each, in four groups.
 * GetAllFilters chains the groups in the order Recent, ToDate, Bulk, Custom, eight ranges in all.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
	public sealed class Filters
	{
		public IEnumerable<FilterRange> Recent { get; }
		public IEnumerable<FilterRange> ToDate { get; }
		public IEnumerable<FilterRange> Bulk { get; }
		public IEnumerable<FilterRange> Custom { get; }

		public IEnumerable<FilterRange> GetAllFilters()
			=> Recent
			.Concat(ToDate)
			.Concat(Bulk)
			.Concat(Custom);

		public Filters()
		{
			// Recent holds exactly one range, which FilterViewModel relies on when it reads and
			// writes the count.
			Recent = new FilterRange[]
			{
				new CountFilterRange(),
			};

			ToDate = new FilterRange[]
			{
				new MonthToDateFilterRange(),
				new QuarterToDateFilterRange(),
				new YearToDateFilterRange(),
			};

			Bulk = new FilterRange[]
			{
				new MonthFilterRange(),
				new QuarterFilterRange(),
				new YearFilterRange(),
			};

			Custom = new FilterRange[]
			{
				new CustomDateFilterRange(),
			};
		}
	}
}
