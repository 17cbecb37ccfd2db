/*
 * Runs an update as a view model: UpdateCommand first runs a download step, then, only when that
 * step reports true, an apply step and a process restart. The download step retries for as long as
 * the retry callback returns true after a failure. Its result is true, false, or null once the
 * user stops retrying. Initialize must supply the four callbacks before UpdateCommand runs,
 * because the commands call them directly. IsApplying and IsIndeterminate both follow the apply
 * command's IsExecuting.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Services.Update;
using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.RestoreSession.ViewModels;

public sealed class DownloadUpdateViewModel : UXViewModel
{
    public bool IsIndeterminate => _isIndeterminate.Value;
    private readonly ObservableAsPropertyHelper<bool> _isIndeterminate;

    /// <summary>
    /// Set from the updater's progress delegate during download; the private setter raises change
    /// notification only when the value differs.
    /// </summary>
    public int Progress
    {
        get => _progress;
        private set => this.RaiseAndSetIfChanged(ref _progress, value);
    }
    private int _progress;

    public bool IsApplying => _isApplying.Value;
    private readonly ObservableAsPropertyHelper<bool> _isApplying;

    public ReactiveCommand<Unit, Unit> UpdateCommand { get; }

    public DownloadUpdateViewModel(IUpdater updater)
    {
        if (updater == null) throw new ArgumentNullException(nameof(updater));

        // The loop ends either with the updater's result or with null when the retry callback
        // returns false after an exception, so null means the user declined rather than no updates
        // being found.
        var downloadCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                for (; ; )
                {
                    try
                    {
                        return (bool?)await updater.CheckForUpdatesAndDownload(p => Progress = p);
                    }
                    catch (Exception)
                    {
                        if (!ErrorDownloadingQueryRetryCallback()) return default(bool?);
                    }
                }
            });

        // An exception here is reported through ErrorApplyingCallback and not rethrown, so
        // UpdateCommand still goes on to RestartProcessNow.
        var applyCommand = ReactiveCommand.CreateFromTask(async () =>
        {
            try
            {
                await updater.ApplyReleases();
            }
            catch (Exception)
            {
                ErrorApplyingCallback();
            }
        });

        // Both properties mirror the same IsExecuting stream, so the progress display is
        // indeterminate only while applying and shows Progress during download.
        applyCommand.IsExecuting.ToProperty(this, vm => vm.IsApplying, out _isApplying);
        applyCommand.IsExecuting.ToProperty(this, vm => vm.IsIndeterminate, out _isIndeterminate);

        // Example: true applies, restarts and requests close; false shows the no-updates message,
        // then requests close; null only requests close.
        UpdateCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                var downloaded = await downloadCommand.Execute();
                if (downloaded == true)
                {
                    await applyCommand.Execute();
                    updater.RestartProcessNow();
                }
                else if (downloaded == false)
                    NoUpdatesAvailableCallback();

                RequestCloseCallback();
            }
        );
    }

    private Func<bool> ErrorDownloadingQueryRetryCallback { get; set; }
    private Action ErrorApplyingCallback { get; set; }
    private Action NoUpdatesAvailableCallback { get; set; }
    private Action RequestCloseCallback { get; set; }

    /// <summary>
    /// Every argument is required; a null one throws before the remaining callbacks are assigned.
    /// </summary>
    public void Initialize(Func<bool> errorDownloadingQueryRetryCallback, Action errorApplyingCallback,
                           Action noUpdatesAvailableCallback,
                           Action requestCloseCallback)
    {
        ErrorDownloadingQueryRetryCallback =
            errorDownloadingQueryRetryCallback
            ?? throw new ArgumentNullException(nameof(errorDownloadingQueryRetryCallback));
        ErrorApplyingCallback =
            errorApplyingCallback
            ?? throw new ArgumentNullException(nameof(errorApplyingCallback));
        NoUpdatesAvailableCallback =
            noUpdatesAvailableCallback
            ?? throw new ArgumentNullException(nameof(noUpdatesAvailableCallback));
        RequestCloseCallback =
            requestCloseCallback
            ?? throw new ArgumentNullException(nameof(requestCloseCallback));
    }
}
