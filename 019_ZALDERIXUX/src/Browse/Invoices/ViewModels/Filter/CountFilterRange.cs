/*
 * Holds the item count for a most-recent filter. Any count below Minimum is raised to Minimum, and
 * RangeChanged is signalled every time Count changes, all from one WhenAnyValue subscription.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using ReactiveUI;

using ZALDERIX.Domain.Reactive;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
    public sealed class CountFilterRange : FilterRange
    {
        public const int Minimum = 30;

        private int _count;
        public override int Count { get => _count; set => this.RaiseAndSetIfChanged(ref _count, value); }
        public override FilterType FilterType => FilterType.MostRecent;

        private readonly Subject<Unit> _rangeChangedSubject;
        public override IObservable<Unit> RangeChanged => _rangeChangedSubject;

        public CountFilterRange()
            : base()
        {
            Count = Minimum;
            _rangeChangedSubject = new Subject<Unit>();

            // WhenAnyValue fires at once with the current value of 30, before any outside code can
            // subscribe to RangeChanged.
            this.WhenAnyValue(vm => vm.Count)
                .Subscribe(c =>
                {
                    // Setting Count to 10 makes this handler assign 30, which runs the handler
                    // again and signals. The outer pass then signals as well, so RangeChanged
                    // fires twice.
                    if (c < Minimum)
                    {
                        Count = Minimum;
                    }

                    _rangeChangedSubject.OnNext(Unit.Default);
                });
        }
    }
}
