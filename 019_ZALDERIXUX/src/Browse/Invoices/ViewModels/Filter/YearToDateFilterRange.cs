/*
 * Supplies a range from January 1 of the current year to today. The start is recomputed only when
 * NewYearsUnitObservable emits, and the end whenever MidnightUnitObservable emits.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;
using ZALDERIX.UX.Helpers.Extensions;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
	public sealed class YearToDateFilterRange : DateFilterRange
	{
		public override FilterType FilterType => FilterType.YearToDate;

		public YearToDateFilterRange()
		{
			ConnectObservables(
				NewYearsUnitObservable
					.Select(_ => new DateTime(DateTime.Today.Year, 1, 1)),
				MidnightUnitObservable
					.Select(_ => DateTime.Today));
		}
	}
}
