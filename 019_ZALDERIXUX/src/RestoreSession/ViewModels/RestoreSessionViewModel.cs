/*
 * Drives the restore screen: it lists recent backup files from the auto-save folder, restores the
 * one the user selects or picks from disk, and closes the view when a restore succeeds. The
 * constructor reads the folder from local data into FolderPath. Each
 * UpdateBackupRestoreOptionsCommand message pushes a new path into it, and SessionListManager
 * builds the item list from that subject. Both load commands restore through
 * _tryRestoreBackupCommand: its IsExecuting blocks closing from the UI and feeds IsRestoring, and
 * its CheckForUpdate result starts the update flow. Initialize must run before any restore,
 * because the file picker, message handler and update callbacks are set only there.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Reactive;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Data.LocalBackupRestore;
using ZALDERIX.Data.LocalBackupRestore.Models;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Update;
using ZALDERIX.UX.BackupRestore.Views;

namespace ZALDERIX.UX.RestoreSession.ViewModels
{
    /// <summary>
    /// ViewModel supporting <see cref="RestoreSessionView"/>.
    /// </summary>
    public sealed class RestoreSessionViewModel : UXViewModel, IHasCloseViewBehavior
    {
        /// <summary>
        /// Stays null until the delayed first-item selection after a list load, or until the user
        /// picks an item; LoadSelectedSessionCommand is enabled only while this is non-null.
        /// </summary>
        SessionItemViewModel? _selectedSession;

        /// <summary>
        /// Mirrors SessionListManager.State and reads SessionListState.None until the manager
        /// emits.
        /// </summary>
        [SuppressMessage("Would Write to Analyzer", "CA2213: Disposable fields",
            Justification = "Disposed of in base.Dispose().")]
        public readonly ObservableAsPropertyHelper<SessionListState> _sessionListState;

        /// <summary>
        /// True once the manager's item count reaches MaxItems: a count of 10 gives true and a
        /// count of 9 gives false.
        /// </summary>
        [SuppressMessage("Would Write to Analyzer", "CA2213: Disposable fields",
            Justification = "Disposed of in base.Dispose().")]
        ObservableAsPropertyHelper<bool> _moreItems;

        /// <summary>
        /// Follows IsExecuting of the shared restore command.
        /// </summary>
        [SuppressMessage("Would Write to Analyzer", "CA2213: Disposable fields",
            Justification = "Disposed of in base.Dispose().")]
        ObservableAsPropertyHelper<bool> _isRestoring;

        /// <summary>
        /// Each emission carries a freshly loaded SettingsViewModel, and subscribers receive it
        /// through RequestOpenSettings.
        /// </summary>
        Subject<SettingsViewModel> _settingsViewModelSubject;
        /// <summary>
        /// The single restore path for both load commands; it yields Ok, CheckForUpdate or Fail.
        /// </summary>
        ReactiveCommand<string, TryRestoreBackupResult> _tryRestoreBackupCommand;
        BackupRestoreContext _backupRestoreContext;
        SessionListManager _sessionListManager;

        /// <summary>
        /// Passed to SessionListManager as the extension of backup files to list.
        /// </summary>
        const string FileExtension = ".stbackup";
        /// <summary>
        /// Passed to SessionListManager and also used as the threshold for MoreItems.
        /// </summary>
        const int MaxItems = 10;

        /// <summary>
        /// Its ProhibitCloseFromUI flag is switched on for the duration of each restore.
        /// </summary>
        public CloseViewBehavior CloseViewBehavior { get; }

        /// <summary>
        /// Loads the selected session from the list.
        /// </summary>
        public ReactiveCommand<Unit, Unit> LoadSelectedSessionCommand { get; }

        /// <summary>
        /// Loads the session locally without refreshing.
        /// </summary>
        public ReactiveCommand<Unit, Unit> UseLocallyCachedSessionCommand { get; }

        /// <summary>
        /// Allows the user to select a session file to view.
        /// </summary>
        public ReactiveCommand<Unit, Unit> LoadFromFileCommand { get; }

        /// <summary>
        /// Opens the user preferences window.
        /// </summary>
        public ReactiveCommand<Unit, Unit> OpenSettingsCommand { get; }

        /// <summary>
        /// Exits Stenaura without fetching a session.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ExitStenauraCommand { get; }

        /// <summary>
        /// Passes the manager's read-only collection straight through, so the view sees its changes
        /// directly.
        /// </summary>
        public ReadOnlyObservableCollection<SessionItemViewModel> SessionItems
        {
            get
            {
                return _sessionListManager.SessionItems;
            }
        }

        public SessionItemViewModel? SelectedSession
        {
            get
            {
                return _selectedSession;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedSession, value);
            }
        }

        public SessionListState SessionListState
        {
            get
            {
                return _sessionListState.Value;
            }
        }

        public bool MoreItems
        {
            get
            {
                return _moreItems.Value;
            }
        }

        public bool IsRestoring
        {
            get
            {
                return _isRestoring.Value;
            }
        }

        /// <summary>
        /// Holds the current folder for SessionListManager; TriggerListReload re-sends the same
        /// value to make the list reload.
        /// </summary>
        private BehaviorSubject<string> FolderPath
        {
            get;
        }

        /// <summary>
        /// Handed to a new DownloadUpdateViewModel when a restore result asks for an update check.
        /// </summary>
        private IUpdater Updater
        {
            get;
        }

        public IObservable<SettingsViewModel> RequestOpenSettings
        {
            get
            {
                return _settingsViewModelSubject;
            }
        }

        /// <summary>
        /// FolderPath must exist before SessionListManager is built from it, and LoadList is called
        /// last so that the Loaded, State and CountChanged subscriptions are in place before
        /// loading starts.
        /// </summary>
        public RestoreSessionViewModel(ILocalOnlyDataContextBuilder dataContextBuilder,
            IRepositoryMessenger messenger,
            BackupRestoreContext backupRestoreContext,
            IUpdater updater)
        {
            if (dataContextBuilder == null)
            {
                throw new ArgumentNullException(nameof(dataContextBuilder));
            }

            if (messenger == null)
            {
                throw new ArgumentNullException(nameof(messenger));
            }

            // Closing from the UI starts out allowed; ViewClosedHandler disposes this view model
            // once the view has actually closed.
            CloseViewBehavior = new CloseViewBehavior(prohibitCloseFromUI: false, viewClosedHandler: ViewClosedHandler);

            _backupRestoreContext = backupRestoreContext ?? throw new ArgumentNullException(nameof(backupRestoreContext));
            Updater = updater ?? throw new ArgumentNullException(nameof(updater));

            _settingsViewModelSubject = new Subject<SettingsViewModel>();

            // A local-only data context is opened just to read the saved auto-save path, and it is
            // disposed straight after.
            using (var ldc = dataContextBuilder.GetLocalOnlyInstance())
            {
                FolderPath = new BehaviorSubject<string>(ldc.LocalContext.BackupRestore.Read().AutoSavePath.Value);
            }

            // Keeps the list following the settings: each options update sends its AutoSavePath to
            // FolderPath. The subscription ends when this view model is disposed.
            messenger.Commands.OfCommandType<UpdateBackupRestoreOptionsCommand>()
                .Subscribe((ctxcmd) => FolderPath.OnNext(ctxcmd.Command.Model.AutoSavePath.Value))
                .DisposeWith(this);

            _tryRestoreBackupCommand = ReactiveCommand.CreateFromTask<string, TryRestoreBackupResult>(TryRestoreBackupCommandImpl);

            // While a restore runs, ProhibitCloseFromUI is true so the window cannot be closed
            // mid-restore, and it goes back to false when the restore finishes.
            _tryRestoreBackupCommand.IsExecuting
                .Do((isRestoring) => CloseViewBehavior.ProhibitCloseFromUI = isRestoring)
                .ToProperty(this, vm => vm.IsRestoring, out _isRestoring);

            // CheckForUpdate only comes from a version error after
            // ErrorVersionQueryCheckForUpdates returned true; the callback set in Initialize
            // receives the new DownloadUpdateViewModel.
            _tryRestoreBackupCommand.Where((result) => result == TryRestoreBackupResult.CheckForUpdate)
                .Subscribe((_) => CheckForUpdates(new DownloadUpdateViewModel(Updater)));

            // Enabling only on a non-null SelectedSession is what lets
            // LoadSelectedSessionCommandImpl dereference it with the null-forgiving operator.
            LoadSelectedSessionCommand = ReactiveCommand.CreateFromTask(LoadSelectedSessionCommandImpl,
                this.WhenAnyValue(vm => vm.SelectedSession).Select(i => i is { }));

            // Closes the view without restoring anything.
            UseLocallyCachedSessionCommand = ReactiveCommand.Create(InvokeRequestClose);

            LoadFromFileCommand = ReactiveCommand.CreateFromTask(LoadFromFileCommandImpl);

            // OnNext on a Subject calls subscribers synchronously, so they must use the settings
            // view model inside that call, because it is disposed as soon as the using block ends.
            OpenSettingsCommand = ReactiveCommand.Create(() =>
            {
                using (var svm = new SettingsViewModel(dataContextBuilder, messenger))
                {
                    svm.Load();
                    InvokeRequestOpenSettings(svm);
                }
            });

            // The close request is made first, and then the process ends with exit code 0.
            ExitStenauraCommand = ReactiveCommand.Create(() =>
            {
                InvokeRequestClose();
                Environment.Exit(0);
            });

            // Watches FolderPath for files with FileExtension; the manager is disposed together
            // with this view model.
            _sessionListManager = new SessionListManager(this.FolderPath, MaxItems, FileExtension).DisposeWith(this);

            // After each load, the code waits 200 ms on the thread pool and then selects the first
            // item on the main thread. An empty list gives null, which keeps
            // LoadSelectedSessionCommand disabled.
            _sessionListManager.Loaded.Subscribe((_) =>
            {
                Task.Run(async () =>
                {
                    // HACK: Select first item after a small delay
                    await Task.Delay(200).ConfigureAwait(false);
                    RxApp.MainThreadScheduler.Schedule(() => SelectedSession = SessionItems.FirstOrDefault());
                });
            });

            _sessionListState = _sessionListManager.State.ToProperty(this, vm => vm.SessionListState, SessionListState.None);
            _moreItems = _sessionListManager.CountChanged.Select((c) => c >= MaxItems).ToProperty(this, vm => vm.MoreItems);

            _sessionListManager.LoadList();
        }

        /// <summary>
        /// Awaiting the command's Execute observable yields its result; only Ok closes the view,
        /// while Fail and CheckForUpdate leave it open.
        /// </summary>
        async Task LoadSelectedSessionCommandImpl()
        {
            var success = await _tryRestoreBackupCommand.Execute(SelectedSession!.FullPath);

            if (success == TryRestoreBackupResult.Ok)
            {
                InvokeRequestClose();
            }
        }

        async Task LoadFromFileCommandImpl()
        {
            // A null file name means no file was chosen, and the method then does nothing.
            var filename = this.FileIntent.SelectLoadFile();

            if (filename is null)
            {
                return;
            }

            var success = await _tryRestoreBackupCommand.Execute(filename);

            if (success == TryRestoreBackupResult.Ok)
            {
                InvokeRequestClose();
            }
        }

        /// <summary>
        /// Perform post-construct manipulations that require external data.
        /// </summary>
        public void Initialize(IBackupRestoreFileIntent fileIntent,
            IRestoreMessageHandler restoreMessageHandler,
            Func<bool> errorVersionQueryCheckForUpdates,
            Action<DownloadUpdateViewModel> checkForUpdates)
        {
            // Throws ArgumentNullException for any null argument; until this runs, these four
            // properties hold null.
            FileIntent = fileIntent ?? throw new ArgumentNullException(nameof(fileIntent));
            RestoreMessageHandler = restoreMessageHandler ?? throw new ArgumentNullException(nameof(restoreMessageHandler));
            ErrorVersionQueryCheckForUpdates = errorVersionQueryCheckForUpdates ?? throw new ArgumentNullException(nameof(errorVersionQueryCheckForUpdates));
            CheckForUpdates = checkForUpdates ?? throw new ArgumentNullException(nameof(checkForUpdates));
        }

        IBackupRestoreFileIntent FileIntent { get; set; } = null!; // "Definite assignment" B/c of Validate() shenanigans.
        IRestoreMessageHandler RestoreMessageHandler { get; set; } = null!; // "Definite assignment" B/c of Validate() shenanigans.
        Func<bool> ErrorVersionQueryCheckForUpdates { get; set; } = null!; // "Definite assignment" B/c of Validate() shenanigans.
        Action<DownloadUpdateViewModel> CheckForUpdates { get; set; } = null!; // "Definite assignment" B/c of Validate() shenanigans.

        private void InvokeRequestClose()
        {
            // If the view really closes, ViewClosedHandler then disposes this view model.
            CloseViewBehavior.ViewModelTryPerformClose();
        }

        private void InvokeRequestOpenSettings(SettingsViewModel svm)
        {
            _settingsViewModelSubject.OnNext(svm);
        }

        private void TriggerListReload()
        {
            // Force directory reload + feedback to user
            FolderPath.OnNext(FolderPath.Value);
        }

        /// <summary>
        /// The restore runs on the thread pool. Each handled exception type is reported to the user
        /// and ends in Fail, or in CheckForUpdate for an accepted version prompt. Exceptions not
        /// listed here propagate out of the command.
        /// </summary>
        private async Task<TryRestoreBackupResult> TryRestoreBackupCommandImpl(string filename)
        {
            try
            {
                await Task.Run(() => _backupRestoreContext.Restore(filename)).ConfigureAwait(false);

                return TryRestoreBackupResult.Ok;
            }
            catch (FileNotFoundException)
            {
                // A missing file also triggers a reload, so the list is re-read from the folder.
                RestoreMessageHandler.ErrorFileNotFound();
                TriggerListReload();
            }
            catch (DirectoryNotFoundException)
            {
                RestoreMessageHandler.ErrorFileNotFound();
                TriggerListReload();
            }
            catch (VersionException)
            {
                // If the user declines the update check, control falls through to Fail without any
                // further message.
                if (ErrorVersionQueryCheckForUpdates())
                {
                    return TryRestoreBackupResult.CheckForUpdate;
                }
            }
            catch (FileCorruptException)
            {
                // Both IOException filters below report the file as in use, and any other
                // IOException is not caught here.
                RestoreMessageHandler.ErrorFileCorrupt();
            }
            catch (IOException ex) when (ex.HResult == unchecked(((int)0x80070020)))
            {
                // ERROR_SHARING_VIOLATION
                RestoreMessageHandler.ErrorFileInUse();
            }
            catch (IOException ex) when (ex.HResult == unchecked(((int)0x80070780)))
            {
                // ERROR_CANT_ACCESS_FILE
                RestoreMessageHandler.ErrorFileInUse();
            }

            // Reached by every handled error that did not return earlier.
            return TryRestoreBackupResult.Fail;
        }

        void ViewClosedHandler(CloseViewBehavior.CloseResponse response)
        {
            // If the view did not close, the state is kept and nothing is disposed.
            if (response.ViewClosed)
            {
                // This view model has a Close method, that is seen as equivalent to Disposing the
                // view model. So when the attached view closes, there is no reason to leave the
                // state locked up in memory as lifespans are guaranteed to match.

                DisposableTracker.Dispose();
            }
        }
    }
}
