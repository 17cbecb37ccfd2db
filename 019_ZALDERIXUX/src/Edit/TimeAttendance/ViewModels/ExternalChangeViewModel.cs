/*
 * Holds a change-notifying flag for whether external changes exist, and exposes the refresh and
 * ignore commands that the constructor's caller supplies.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
    public class ExternalChangeViewModel : UXViewModel
    {
        private bool _hasExternalChanges;

        public ReactiveCommand<Unit, Unit> RefreshCommand { get; }

        public ReactiveCommand<Unit, bool> IgnoreCommand { get; }

        public bool HasExternalChanges
        {
            get { return _hasExternalChanges; }
            // RaiseAndSetIfChanged notifies bindings only when the new value differs from the
            // stored one.
            set { this.RaiseAndSetIfChanged(ref _hasExternalChanges, value); }
        }

        public ExternalChangeViewModel(ReactiveCommand<Unit, Unit> refreshCommand, ReactiveCommand<Unit, bool> ignoreCommand)
        {
            // Both commands are required, so a null argument fails construction at once rather
            // than at first use.
            RefreshCommand = refreshCommand ?? throw new ArgumentNullException(nameof(refreshCommand));
            IgnoreCommand = ignoreCommand ?? throw new ArgumentNullException(nameof(ignoreCommand));
        }
    }
}
