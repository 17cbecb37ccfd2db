/*
 * Wraps one hearing start/end pair for editing: the constructor creates its own `HearingTimeSpan`
 * domain model and binds its `Start` and `End` to the two property facades through a pair of
 * converters, so edits flow in both directions. The domain side holds `ClockTime?` values and the
 * view side holds `DateTime?` values pinned to the minimum date. `Load` copies a snapshot into the
 * domain model, and the bindings carry those values out to `Start` and `End`. `IsEmpty` is derived
 * from the domain values, not from the facades.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Domain.Models.Attendance.Immutable;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels {
    public sealed class HearingTimeSpanViewModel : UXViewModel, ITracksChanges {
        private readonly PropertyFacade<DateTime?> _start;
        private readonly PropertyFacade<DateTime?> _end;

        public HearingTimeSpan DomainModel { get; }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public HearingTimeSpanViewModel(Action<HearingTimeSpanViewModel> onDelete) {

            DomainModel = new HearingTimeSpan();
            if (onDelete == null) throw new ArgumentNullException(nameof(onDelete));

            // Both facades are registered with change tracking before they are bound to the domain
            // model below.
            _start = PropFacade<DateTime?, HearingTimeSpanViewModel>(vm => vm.Start).TrackChanges(this);
            _end = PropFacade<DateTime?, HearingTimeSpanViewModel>(vm => vm.End).TrackChanges(this);

            DomainModel.Start.ConvertTwoWay(DomainToProp, PropToDomain).ToProperty(this, _start);
            DomainModel.End.ConvertTwoWay(DomainToProp, PropToDomain).ToProperty(this, _end);

            // The result is true only when both start and end lack a value; a start of 09:00 with
            // no end gives false. `DistinctUntilChanged` drops repeated results.
            IsEmpty = DomainModel.Start.Select(s => !s.HasValue).CombineLatest(
                DomainModel.End.Select(e => !e.HasValue),
                (a, b) => a && b).DistinctUntilChanged().ToCached();
        }

        public DateTime? Start {
            get { return _start.Value; }
            set { _start.Value = value; }
        }

        public DateTime? End {
            get { return _end.Value; }
            set { _end.Value = value; }
        }

        public IReadOnlyValueObservable<bool> IsEmpty { get; }

        public void Load(HearingTimeSpanSnapshot model) {
            if (model == null) throw new ArgumentNullException(nameof(model));
            DomainModel.Id.Value = model.Id;
            // Writes go to the domain model; the bindings set up in the constructor update the
            // facades.
            DomainModel.Start.Value = model.Start;
            DomainModel.End.Value = model.End;
        }

        private static DateTime? DomainToProp(ClockTime? ct) {
            // Pins the time to the minimum date, so 09:30 becomes 01-01-0001 09:30; null stays
            // null.
            return ct.HasValue ? DateTime.MinValue + ct.Value.ToTimeSpan() : (DateTime?)null;
        }

        private static ClockTime? PropToDomain(DateTime? dt) {
            // Keeps only the time-of-day part, so any date at 14:15 maps from 14:15.
            return dt.HasValue ? ClockTime.FromTimeSpan(dt.Value.TimeOfDay) : (ClockTime?)null;
        }
    }
}
