/*
 * Lets the user pick a month range as two dates, starting at the first and last day of the current
 * month. Each date change is folded into a shared range value held in a BehaviorSubject. The
 * range's start and end then flow back into the two properties, and on to the base class through
 * ConnectObservables.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.UX.Helpers.Extensions;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
	public sealed class MonthFilterRange : DateFilterRange
	{
		private DateTime _selectedStart;
		private DateTime _selectedEnd;

		public DateTime SelectedStart
		{
			get => _selectedStart;
			set => this.RaiseAndSetIfChanged(ref _selectedStart, value);
		}

		public DateTime SelectedEnd
		{
			get => _selectedEnd;
			set => this.RaiseAndSetIfChanged(ref _selectedEnd, value);
		}

		public override FilterType FilterType => FilterType.Month;

		public MonthFilterRange()
		{
			var today = DateTime.Today;
			SelectedStart = MonthlyDateTimeRange.StartOfMonth(today);
			SelectedEnd = MonthlyDateTimeRange.EndOfMonth(today);

			var rangeSubject = new BehaviorSubject<MonthlyDateTimeRange>(default);

			// WhenAnyValue emits the current value on subscribe, so the range is seeded from
			// SelectedStart and then SelectedEnd before ConnectObservables runs.
			this.WhenAnyValue(vm => vm.SelectedStart)
				.Select(start => rangeSubject.Value.SetStart(start))
				.Subscribe(newRange =>
				{
					rangeSubject.OnNextIfChanged(newRange);
				});

			this.WhenAnyValue(vm => vm.SelectedEnd)
				.Select(end => rangeSubject.Value.SetEnd(end))
				.Subscribe(newRange =>
				{
					rangeSubject.OnNextIfChanged(newRange);
				});

			ConnectObservables(
				rangeSubject
					.Select(r => r.Start)
					.Do(start =>
					{
						// The write-back cycle ends once the values settle, because
						// RaiseAndSetIfChanged raises nothing when the value is unchanged.
						SelectedStart = start;
					}),
				rangeSubject
					.Select(r => r.End)
					.Do(end =>
					{
						SelectedEnd = end;
					}));
		}
	}
}
