/*
 * Combines a selected Month and Year into observable first and last days of that month. SetDate
 * takes both values from a date.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
	public sealed class MonthYearSelectorViewModel : UXViewModel
	{
		private Month _month;
		private int _year;

		public Month Month
		{
			get => _month;
			set => this.RaiseAndSetIfChanged(ref _month, value);
		}

		public int Year
		{
			get => _year;
			set => this.RaiseAndSetIfChanged(ref _year, value);
		}

		public IReadOnlyValueObservable<DateTime> MonthStart { get; }
		public IReadOnlyValueObservable<DateTime> MonthEnd { get; }

		public MonthYearSelectorViewModel()
		{
			SetDate(DateTime.Today);

			// (int)m must be 1 to 12, or the DateTime constructor throws.
			var monthStart = this.WhenAnyValue(vm => vm.Month, vm => vm.Year,
				(m, y) => new DateTime(y, (int)m, 1));

			MonthStart = monthStart.ToCached();
			// The last day is the next month's start minus one day, so month 2 of a leap year ends
			// on day 29.
			MonthEnd = monthStart.Select(d => d.AddMonths(1).AddDays(-1)).ToCached();
		}

		public void SetDate(DateTime date)
		{
			Month = (Month)date.Month;
			Year = date.Year;
		}
	}
}
