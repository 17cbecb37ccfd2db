/*
 * Pairs a hearing time span view model with its own deleted flag, so that a span marked deleted
 * can stay in a cache instead of being removed at once. The entry reports changes when either the
 * view model's tracker or the flag's tracker does. Reset and accept-original calls are passed to
 * both trackers.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
    public sealed class HearingTimeSpanEntry : IHasChanges
    {
        /// <summary>
        /// Starts false. Its tracker compares it to the original value, so setting it to true
        /// counts as a change until the original is updated.
        /// </summary>
        private readonly ChangeTrackedValueObservable<bool> _deleted;

        public HearingTimeSpanViewModel ViewModel { get; }

        public IReadOnlyValueObservable<bool> Deleted => _deleted;

        public IReadOnlyValueObservable<bool> HasChanges { get; }

        public HearingTimeSpanEntry(HearingTimeSpanViewModel viewModel)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _deleted = new ChangeTrackedValueObservable<bool>(new ValueObservable<bool>(false));
            // Combines the two change flags with OR. For example, marking an unedited span deleted
            // still gives true.
            HasChanges = ViewModel.ChangeTracker.HasChanges.CombineLatest(_deleted.HasChanges, (a, b) => a || b)
                .ToCached();
        }

        public void MarkDeleted()
        {
            _deleted.Value = true;
        }

        public void MarkAddedFromExternalSource(int id)
        {
            ViewModel.DomainModel.Id.Value = id;
        }

        public void MarkDeletedFromExternalSource()
        {
            // Clears the id to 0 together with setting the flag, unlike MarkDeleted, which leaves
            // the id alone.
            ViewModel.DomainModel.Id.Value = 0;
            _deleted.Value = true;
        }

        public void ResetValue()
        {
            ViewModel.ChangeTracker.ResetValue();
            _deleted.ResetValue();
        }

        public void UpdateOriginalValue()
        {
            ViewModel.ChangeTracker.UpdateOriginalValue();
            _deleted.UpdateOriginalValue();
        }
    }
}
