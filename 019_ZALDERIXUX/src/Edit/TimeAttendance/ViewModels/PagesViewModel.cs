/*
 * Exposes a `Pages` domain model's ordinary and realtime page counts as change-tracked integer
 * properties bound to the domain values. `Load` writes a snapshot's counts into the domain model,
 * and the bindings carry them out to `Ordinary` and `Realtime`. `IsEmpty` is computed from the two
 * domain counts.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels {
    public class PagesViewModel : UXViewModel, ITracksChanges {

        public PagesViewModel(Pages domainModel) {
            DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

            _ordinary = PropFacade<int, PagesViewModel>(vm => vm.Ordinary).TrackChanges(this);
            _realtime = PropFacade<int, PagesViewModel>(vm => vm.Realtime).TrackChanges(this);

            DomainModel.Ordinary.ToProperty(this, _ordinary);
            DomainModel.Realtime.ToProperty(this, _realtime);

            // True only when both counts are zero; Ordinary 0 with Realtime 3 gives false. Because
            // the check is equality with zero, a negative count also counts as non-empty.
            IsEmpty = DomainModel.Ordinary.Select(p => p == 0)
                .CombineLatest(DomainModel.Realtime.Select(p => p == 0), (a, b) => a && b)
                .DistinctUntilChanged()
                .ToCached();
        }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public Pages DomainModel { get; }

        private readonly PropertyFacade<int> _ordinary;

        public int Ordinary {
            get { return _ordinary.Value; }
            set { _ordinary.Value = value; }
        }

        private readonly PropertyFacade<int> _realtime;

        public int Realtime {
            get { return _realtime.Value; }
            set { _realtime.Value = value; }
        }

        public IReadOnlyValueObservable<bool> IsEmpty { get; }

        public void Load(PagesSnapshot pages) {
            if (pages == null) throw new ArgumentNullException(nameof(pages));
            // Each count is assigned separately, so observers of `IsEmpty` may see an intermediate
            // result between the two writes.
            DomainModel.Ordinary.Value = pages.Ordinary;
            DomainModel.Realtime.Value = pages.Realtime;
        }

    }
}
