/*
 * Lets the user pick a span of whole years, defaulting to last year through this year. Each year
 * becomes January 1 of that year and is folded into a shared yearly range held in a
 * BehaviorSubject. The range's start and end flow back to the two properties as years, and on to
 * the base class through ConnectObservables.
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
	public sealed class YearFilterRange : DateFilterRange
	{
		private int _selectedStart;
		private int _selectedEnd;

		public int SelectedStart
		{
			get => _selectedStart;
			set => this.RaiseAndSetIfChanged(ref _selectedStart, value);
		}

		public int SelectedEnd
		{
			get => _selectedEnd;
			set => this.RaiseAndSetIfChanged(ref _selectedEnd, value);
		}

		public override FilterType FilterType => FilterType.Year;

		public YearFilterRange()
		{
			var now = DateTime.Today.Year;
			SelectedStart = now - 1;
			SelectedEnd = now;

			var rangeSubject = new BehaviorSubject<YearlyDateTimeRange>(default);

			this.WhenAnyValue(vm => vm.SelectedStart)
				.Select(start => rangeSubject.Value.SetStart(new DateTime(start, 1, 1)))
				.Subscribe(newRange =>
				{
					rangeSubject.OnNextIfChanged(newRange);
				});

			this.WhenAnyValue(vm => vm.SelectedEnd)
				.Select(end => rangeSubject.Value.SetEnd(new DateTime(end, 1, 1)))
				.Subscribe(newRange =>
				{
					rangeSubject.OnNextIfChanged(newRange);
				});

			ConnectObservables(
				rangeSubject
					.Select(r => r.Start)
					.Do(start =>
					{
						// Only the year of the range's start is kept, so any month or day the
						// range carries is dropped here.
						SelectedStart = start.Year;
					}),
				rangeSubject
					.Select(r => r.End)
					.Do(end =>
					{
						SelectedEnd = end.Year;
					}));
		}
	}
}
