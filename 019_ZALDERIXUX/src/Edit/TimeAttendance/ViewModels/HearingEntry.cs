/*
 * Wraps a hearing view model with a separately tracked deleted flag so that edits and deletion
 * count as pending changes together. Persistence state is read from the domain model's Id, where 0
 * means not stored. ResetValue and UpdateOriginalValue always act on both the view model's tracker
 * and the deleted flag, so the two never fall out of step.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
    public sealed class HearingEntry : IHasChanges, IDisposable
    {
        /// <summary>
        /// Starts false. Its HasChanges turns true once the value differs from the recorded
        /// original.
        /// </summary>
        private readonly ChangeTrackedValueObservable<bool> _deleted;

        public HearingViewModel ViewModel { get; }

        public IReadOnlyValueObservable<bool> Deleted { get { return _deleted; } }

        public bool IsPersisted
        {
            // A nonzero Id counts as persisted, and an Id of 0 as new or removed.
            get { return ViewModel.DomainModel.Id.Value != 0; }
        }

        public IReadOnlyValueObservable<bool> HasChanges { get; }

        public HearingEntry(HearingViewModel viewModel)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _deleted = new ChangeTrackedValueObservable<bool>(new ValueObservable<bool>(false));

            // This is true when either source reports changes. For example, marking an unedited
            // entry deleted gives false || true = true, and ResetValue brings both back to false.
            HasChanges = ViewModel.ChangeTracker.HasChanges
                .CombineLatest(_deleted.HasChanges, (a, b) => a || b)
                .ToCached();
        }

        public void MarkDeleted()
        {
            _deleted.Value = true;
        }

        public void MarkAddedFromExternalSource(int id)
        {
            // Takes the given id as this entry's identity, so IsPersisted becomes true for any
            // nonzero id.
            ViewModel.DomainModel.Id.Value = id;
        }

        public void MarkDeletedFromExternalSource()
        {
            // Clearing the Id makes IsPersisted false, and setting deleted marks the removal as a
            // pending change.
            ViewModel.DomainModel.Id.Value = 0;
            _deleted.Value = true;
        }

        public void ResetValue()
        {
            ViewModel.ChangeTracker.ResetValue();
            _deleted.ResetValue();
        }

        /// <summary>
        /// Makes the current values the new baseline, so HasChanges reports false until the next
        /// edit.
        /// </summary>
        public void UpdateOriginalValue()
        {
            ViewModel.ChangeTracker.UpdateOriginalValue();
            _deleted.UpdateOriginalValue();
        }

        public void Dispose()
        {
            ViewModel.Dispose();
        }
    }
}
