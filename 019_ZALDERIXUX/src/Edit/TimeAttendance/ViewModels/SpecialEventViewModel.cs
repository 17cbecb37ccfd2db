/*
 * Edits the official hours, substitute hours and comment of an `FTREvent`. Unlike the other
 * editors, it owns no domain model: the constructor only creates the change-tracked facades, and
 * `Load` binds them to the event it is given. `IsEmpty` is backed by `_isEmpty`, which receives a
 * new combined emptiness stream from the event on each `Load`.
 */
using DynamicData;
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels {
    public class SpecialEventViewModel : UXViewModel, ITracksChanges {
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        /// <summary>
        /// This subject receives the emptiness stream from `Load` and is exposed as `IsEmpty`.
        /// </summary>
        private readonly SwitchSubject<bool> _isEmpty = new SwitchSubject<bool>();

        public SpecialEventViewModel() {
            _official = PropFacade<decimal, SpecialEventViewModel>(vm => vm.Official).TrackChanges(this);
            _substitute = PropFacade<decimal, SpecialEventViewModel>(vm => vm.Substitute).TrackChanges(this);
            _comment = PropFacade<string, SpecialEventViewModel>(vm => vm.Comment).TrackChanges(this);
        }

        private readonly PropertyFacade<decimal> _official;
        public decimal Official {
            get { return _official.Value; }
            set { _official.Value = value; }
        }

        private readonly PropertyFacade<decimal> _substitute;
        public decimal Substitute {
            get { return _substitute.Value; }
            set { _substitute.Value = value; }
        }

        private readonly PropertyFacade<string> _comment;

        public string Comment {
            get { return _comment.Value; }
            set { _comment.Value = value; }
        }

        public IReadOnlyValueObservable<bool> IsEmpty => _isEmpty;

        public void Load(FTREvent original) {
            if (original == null) throw new ArgumentNullException(nameof(original));
            // Binding happens here, not in the constructor, so the hour and comment properties are
            // not bound to any event until `Load` runs.
            original.OfficialHours.ToProperty(this, _official);
            original.SubstituteHours.ToProperty(this, _substitute);
            // The comment goes through the whitespace-preserving converter before reaching the
            // facade.
            original.Comment
                .ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault())
                .ToProperty(this, _comment);
            // True only when both hour values equal zero and the comment is null or whitespace; 0,
            // 0 and " " gives true, and 0, 1.5 and " " gives false. `CombineLatest` waits until
            // each of the three sources has produced a value.
            _isEmpty.OnNext(original.OfficialHours.Select(x => x == decimal.Zero)
                .CombineLatest(original.SubstituteHours.Select(x => x == decimal.Zero),
                original.Comment.Select(x => string.IsNullOrWhiteSpace(x)),
                (a, b, c) => a && b && c));
        }
    }
}
