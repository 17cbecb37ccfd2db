/*
 * Base class for date-based filter ranges. A subclass passes its start and end streams to
 * ConnectObservables, which turns them into the Start and End properties and the RangeChanged
 * signal. Until that call, Start and End throw InvalidOperationException and RangeChanged returns
 * null. The class also offers shared tick streams that fire once straight away and then at each
 * midnight or each new year.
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
    public abstract class DateFilterRange : FilterRange
    {
        private const string NoInitException = "Observables for this filter have not been connected yet.";

        private ObservableAsPropertyHelper<DateTime>? _startOAPH;
        public DateTime Start =>
            (_startOAPH ?? throw new InvalidOperationException($"{NoInitException} ({GetType()})"))
            .Value;

        private ObservableAsPropertyHelper<DateTime>? _endOAPH;
        public DateTime End =>
            (_endOAPH ?? throw new InvalidOperationException($"{NoInitException} ({GetType()})"))
            .Value;

        private Subject<Unit>? _rangeChangedSubject;
        public override IObservable<Unit> RangeChanged => _rangeChangedSubject!;

        /// <summary>
        /// Defer reads DateTime.Today again on each subscription, and Repeat resubscribes after
        /// each tick. Each cycle therefore waits for the next January 1 counted from the current
        /// date.
        /// </summary>
        private static readonly IObservable<Unit> NewYearsTimerObservable =
            Observable.Defer(() => Observable.Timer(
                new DateTime(DateTime.Today.Year + 1, 1, 1)))
            .Repeat()
            .Select(_ => Unit.Default);
        /// <summary>
        /// Unlike the new-year timer, the first due time is fixed when the type initializes. A
        /// subscriber arriving after that time has passed gets a tick at once, then one each day
        /// after.
        /// </summary>
        private static readonly IObservable<Unit> MidnightTimerObservable =
            Observable.Timer(
                DateTime.Today.AddDays(1),
                TimeSpan.FromDays(1d))
            .Select(_ => Unit.Default);
        /// <summary>
        /// The leading Return tick lets subscribers compute their range right away. Each read of
        /// this property builds a new observable.
        /// </summary>
        protected static IObservable<Unit> NewYearsUnitObservable =>
            Observable.Return(Unit.Default)
            .Merge(NewYearsTimerObservable);
        protected static IObservable<Unit> MidnightUnitObservable =>
            Observable.Return(Unit.Default)
            .Merge(MidnightTimerObservable);

        protected DateFilterRange()
            : base()
        {
        }

        protected void ConnectObservables(IObservable<DateTime> startObs, IObservable<DateTime> endObs)
        {
            if (startObs == null)
            {
                throw new ArgumentNullException(nameof(startObs));
            }

            if (endObs == null)
            {
                throw new ArgumentNullException(nameof(endObs));
            }

            // Each stream is subscribed twice, once by ToProperty and once by the merge below, so
            // any side effects in it run twice per value.
            startObs
                .ToProperty(this, vm => vm.Start, out _startOAPH);

            endObs
                .ToProperty(this, vm => vm.End, out _endOAPH);

            // The subject is created before the merge subscribes. A stream that emits at once on
            // subscribe would otherwise call OnNext on a null field.
            _rangeChangedSubject = new Subject<Unit>();

            startObs
                .Merge(endObs)
                .Subscribe(_ => _rangeChangedSubject.OnNext(Unit.Default));
        }
    }
}
