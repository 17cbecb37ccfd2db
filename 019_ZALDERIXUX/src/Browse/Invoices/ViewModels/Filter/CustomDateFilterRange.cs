/*
 * Lets the user pick both ends of a date range, defaulting to one year back through today. Each
 * picked bound is folded into a BehaviorSubject that holds the whole range. That subject's start
 * and end streams go to ConnectObservables, which drives Start, End and RangeChanged.
 */
using System;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using ReactiveUI;

using ZALDERIX.Domain.Reactive;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
    public sealed class CustomDateFilterRange : DateFilterRange
    {
        private DateTime _selectedStart;
        public DateTime SelectedStart { get => _selectedStart; set => this.RaiseAndSetIfChanged(ref _selectedStart, value); }

        private DateTime _selectedEnd;
        public DateTime SelectedEnd { get => _selectedEnd; set => this.RaiseAndSetIfChanged(ref _selectedEnd, value); }

        public override FilterType FilterType => FilterType.CustomDate;

        public CustomDateFilterRange()
            : base()
        {
            var maxDate = DateTime.Today;
            var minDate = maxDate.AddYears(-1);

            SelectedStart = minDate;
            SelectedEnd = maxDate;

            // Begins as the default range. Both WhenAnyValue subscriptions fire at once on
            // subscribe, so the start and then the end replace that default before
            // ConnectObservables runs.
            var rangeSubject = new BehaviorSubject<DateTimeRange>(default);

            this.WhenAnyValue(vm => vm.SelectedStart)
                .Select(start => rangeSubject.Value.SetStart(start))
                .Subscribe(newRange => rangeSubject.OnNextIfChanged(newRange));

            this.WhenAnyValue(vm => vm.SelectedEnd)
                .Select(end => rangeSubject.Value.SetEnd(end))
                .Subscribe(newRange => rangeSubject.OnNextIfChanged(newRange));

            // The Do steps write the subject's range back into SelectedStart and SelectedEnd. They
            // run on each subscription to these streams, and the base class subscribes to each
            // stream more than once.
            ConnectObservables(
                rangeSubject.Select(r => r.Start).Do(
                    start => SelectedStart = start),
                rangeSubject.Select(r => r.End).Do(
                    end => SelectedEnd = end));
        }
    }
}
