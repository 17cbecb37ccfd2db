/*
 * Supplies a range from the first day of the current month to today, recomputing both ends each
 * time MidnightUnitObservable emits. On day 17 of a month, for example, it spans days 1 to 17.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;
using ZALDERIX.UX.Helpers.Extensions;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
	public sealed class MonthToDateFilterRange : DateFilterRange
	{
		public override FilterType FilterType => FilterType.MonthToDate;

		public MonthToDateFilterRange()
		{
			ConnectObservables(
				MidnightUnitObservable
					.Select(_ => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)),
				MidnightUnitObservable
					.Select(_ => DateTime.Today));
		}
	}
}
