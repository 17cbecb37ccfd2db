/*
 * Lets the user pick a span of quarters through two quarter-year selectors, both starting at the
 * current quarter. A change in either selector is folded into a shared quarterly range held in a
 * BehaviorSubject. The range's start and end are turned back into quarter-years and pushed into
 * the selectors, and they also reach the base class through ConnectObservables.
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
	public sealed class QuarterFilterRange : DateFilterRange
	{
		public QuarterYearSelectorViewModel SelectedStart { get; }
		public QuarterYearSelectorViewModel SelectedEnd { get; }

		public override FilterType FilterType => FilterType.Quarter;

		public QuarterFilterRange()
		{
			var now = QuarterYear.Now;
			SelectedStart = new QuarterYearSelectorViewModel(now);
			SelectedEnd = new QuarterYearSelectorViewModel(now);

			var rangeSubject = new BehaviorSubject<QuarterlyDateTimeRange>(default);

			// Observes the selector's computed QuarterYear, which changes whenever its Quarter or
			// Year changes.
			this.WhenAnyValue(vm => vm.SelectedStart.QuarterYear)
				.Select(start => rangeSubject.Value.SetStart(start))
				.Subscribe(newRange =>
				{
					rangeSubject.OnNextIfChanged(newRange);
				});

			this.WhenAnyValue(vm => vm.SelectedEnd.QuarterYear)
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
						// SetQuarterYear returns early on an equal value, which stops this
						// write-back from cycling.
						SelectedStart.SetQuarterYear(new QuarterYear(start));
					}),
				rangeSubject
					.Select(r => r.End)
					.Do(end =>
					{
						SelectedEnd.SetQuarterYear(new QuarterYear(end));
					}));
		}
	}
}
