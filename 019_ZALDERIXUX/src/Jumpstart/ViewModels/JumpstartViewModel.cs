/*
 * Offers two first-start commands, a blank slate and restoring a backup, each of which simply runs
 * an action supplied by the caller.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace ZALDERIX.UX.Jumpstart.ViewModels
{
    public sealed class JumpstartViewModel : UXViewModel
    {
        public ReactiveCommand<Unit, Unit> BlankSlateCommand { get; }
        public ReactiveCommand<Unit, Unit> RestoreBackupCommand { get; }

        public JumpstartViewModel(
            Action blankSlateAction,
            Action restoreBackupAction)
        {
            // Both actions are required, so construction fails early instead of when a command
            // executes.
            if (blankSlateAction == null)
            {
                throw new ArgumentNullException(nameof(blankSlateAction));
            }

            if (restoreBackupAction == null)
            {
                throw new ArgumentNullException(nameof(restoreBackupAction));
            }

            BlankSlateCommand = ReactiveCommand.Create(blankSlateAction);
            RestoreBackupCommand = ReactiveCommand.Create(restoreBackupAction);
        }
    }

}
