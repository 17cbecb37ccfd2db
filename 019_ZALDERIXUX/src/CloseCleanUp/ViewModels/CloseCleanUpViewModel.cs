/*
 * Runs the close-time steps in a fixed order: a short default pause, the backup, then updates.
 * RunActivities awaits each runnable step in turn. It publishes each step as CurrentActivity
 * first, so the window can attach error callbacks before the step runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive;
using ReactiveUI;
using ZALDERIX.Data.LocalBackupRestore;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Services.Update;

namespace ZALDERIX.UX.CloseCleanUp.ViewModels;

using BackupRestore = ZALDERIX.Domain.Models.Settings.BackupRestore;

public sealed class CloseCleanUpViewModel : UXViewModel
{
    private Activity? _currentActivity;

    public IEnumerable<Activity> Activities { get; }

    public Activity? CurrentActivity
    {
        get => _currentActivity;
        private set => this.RaiseAndSetIfChanged(ref _currentActivity, value);
    }

    public ReactiveCommand<Unit, Unit> RunActivitiesCommand { get; }

    public CloseCleanUpViewModel
    (
        IReadOnlyPersistenceStore<BackupRestore> backupRestoreStore,
        BackupRestoreContext backupRestoreContext,
        IUpdater updater
    )
    {
        if (backupRestoreStore is null)
        {
            throw new ArgumentNullException(nameof(backupRestoreStore));
        }

        if (backupRestoreContext is null)
        {
            throw new ArgumentNullException(nameof(backupRestoreContext));
        }

        if (updater is null)
        {
            throw new ArgumentNullException(nameof(updater));
        }

        Activities = new Activity[]
                     {
                         new DefaultActivity(),
                         new SaveBackupActivity(backupRestoreContext, backupRestoreStore),
                         new ApplyUpdatesActivity(updater)
                     };
    }

    public async Task RunActivities()
    {
        // The query is deferred, so each CanRun is checked just before its step starts, after
        // earlier steps have finished.
        var activitiesToRun = from a in Activities
                              where a.CanRun()
                              select a;
        foreach (var activity in activitiesToRun)
        {
            CurrentActivity = activity;
            // After the first await, later steps may continue on a thread-pool thread, so
            // CurrentActivity changes can be raised off the UI thread.
            await activity.Run().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// The default step's CanRun always returns true, so with this list the result is always true.
    /// </summary>
    public bool AnyCanRun() => Activities.Any(static a => a.CanRun());
}
