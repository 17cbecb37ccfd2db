/*
 * Supplies a range from the first day of the current quarter to today. Both ends are recomputed
 * whenever MidnightUnitObservable emits, so the start follows QuarterYear.Now at each emission.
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
	public sealed class QuarterToDateFilterRange : DateFilterRange
	{
		public override FilterType FilterType => FilterType.QuarterToDate;

		public QuarterToDateFilterRange()
		{
			ConnectObservables(
				MidnightUnitObservable
					.Select(_ => QuarterYear.Now.StartOfQuarter),
				MidnightUnitObservable
					.Select(_ => DateTime.Today));
		}
	}
}
