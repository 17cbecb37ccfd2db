/*
 * Backs the backup and restore settings: an auto-save toggle, the auto-save folder and a
 * restore-prompt toggle. Choosing a folder runs through a host-supplied selector callback. Each
 * folder choice is probed by creating a temporary file in it, and the selector is shown again
 * until a writable folder is chosen or the user gives up. Turning auto-save on with no folder set
 * opens the selector at once, and giving up turns auto-save back off. `Initialize` must supply the
 * UI callbacks before either command runs. `Save` does not write to the store directly; it sends
 * the model through the repository messenger.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Security.Permissions;

using ReactiveUI;

using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.UX.Settings.ViewModels
{
    using BackupRestore = ZALDERIX.Domain.Models.Settings.BackupRestore;

    public class BackupRestorePanelViewModel
        : SettingsPanelViewModel
    {
        #region Properties

        private readonly PropertyFacade<bool> _enableAutoSave;
        public bool EnableAutoSave
        {
            get => _enableAutoSave.Value;
            set => _enableAutoSave.Value = value;
        }

        private readonly PropertyFacade<string> _savePath;
        public string SavePath
        {
            get => _savePath.Value;
            set => _savePath.Value = value;
        }

        private readonly PropertyFacade<bool> _enableAutoRestorePrompt;
        public bool EnableAutoRestorePrompt
        {
            get => _enableAutoRestorePrompt.Value;
            set => _enableAutoRestorePrompt.Value = value;
        }

        public ReactiveCommand<Unit, Unit> OpenPathSelectorCommand { get; }
        public ReactiveCommand<Unit, Unit> OpenPathCommand { get; }
        #endregion Properties

        #region Constructors and Destructor
        public BackupRestorePanelViewModel(IReadOnlyPersistenceStore<BackupRestore> backupRestorePersistenceStore,
                                           IRepositoryMessenger messenger)
            : base(null, "Backup & Restore")
        {
            if (messenger is null)
                throw new ArgumentNullException(nameof(messenger));

            _backupRestorePersistenceStore = backupRestorePersistenceStore ?? throw new ArgumentNullException(nameof(backupRestorePersistenceStore));
            // The messenger context is labelled with this panel's name and carries the update
            // command sent by `Save`.
            _messengerContext = new("Settings.BackupRestorePanel", messenger);

            _enableAutoSave = this.PropFacade(vm => vm.EnableAutoSave);
            _savePath = this.PropFacade(vm => vm.SavePath);
            _enableAutoRestorePrompt = this.PropFacade(vm => vm.EnableAutoRestorePrompt);

            // One observable gates both commands, so choosing or opening the folder is possible
            // only while auto-save is enabled.
            IObservable<bool> openPathSelectorCanExecute = this.WhenAnyValue(vm => vm.EnableAutoSave);
            OpenPathSelectorCommand = ReactiveCommand.Create(() =>
            {
                while (true)
                {
                    string path = OpenPathSelectorCallback();

                    // A null or blank path from the selector is treated as the user giving up, and
                    // it ends the loop.
                    if (String.IsNullOrWhiteSpace(path))
                        break;

                    // ask if we have permission to write to path (code access security is gone from .NET:
                    // a file that deletes itself on close is written there instead)
                    bool canWrite;
                    try
                    {
                        // Creates a randomly named file with a one-byte buffer. `DeleteOnClose`
                        // removes it when the empty using block disposes it, so a successful probe
                        // leaves nothing behind.
                        using (File.Create(Path.Combine(path, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose)) { }
                        canWrite = true;
                    }
                    catch (Exception e) when (e is IOException or UnauthorizedAccessException)
                    {
                        canWrite = false;
                    }

                    // Only a path that passed the probe is stored. After a failed probe, the error
                    // callback runs and the loop asks for a path again.
                    if (canWrite)
                    {
                        SavePath = path;
                        return;
                    }
                    else
                    {
                        NoWritePermissionsErrorCallback();
                    }
                }

                // can happen if the cancel button was pressed
                if (String.IsNullOrWhiteSpace(SavePath))
                    EnableAutoSave = false;

            }, openPathSelectorCanExecute);

            OpenPathCommand = ReactiveCommand.Create(() =>
            {
                try
                {
                    // `UseShellExecute` hands the folder path to the operating system shell to
                    // open. A `Win32Exception` from that start is reported through the callback;
                    // any other exception propagates.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(SavePath) { UseShellExecute = true });
                }
                catch (Win32Exception)
                {
                    CannotOpenExplorerErrorCallback();
                }

            }, openPathSelectorCanExecute);

            // user chooses to enable auto-save while save path is empty, prompt for location immediately
            this.WhenAnyValue(vm => vm.EnableAutoSave)
                .Where(enable => enable)
                .Where(x => String.IsNullOrWhiteSpace(SavePath))
                .Select(x => Unit.Default)
                .InvokeCommand(OpenPathSelectorCommand);
        }
        #endregion Constructors and Destructor

        /* assigned in Initialize; Initialize is required to execute before this panel can be added to
         * SettingsView
         */
        public void Initialize(Func<string> openPathSelectorCallback,
                               Action noWritePermissionsErrorCallback,
                               Action cannotOpenExplorerErrorCallback)
        {
            // Each callback is null-checked here, because the commands invoke them without checks.
            OpenPathSelectorCallback = openPathSelectorCallback ?? throw new ArgumentNullException(nameof(openPathSelectorCallback));
            NoWritePermissionsErrorCallback = noWritePermissionsErrorCallback ?? throw new ArgumentNullException(nameof(noWritePermissionsErrorCallback));
            CannotOpenExplorerErrorCallback = cannotOpenExplorerErrorCallback ?? throw new ArgumentNullException(nameof(cannotOpenExplorerErrorCallback));
        }

        private readonly IReadOnlyPersistenceStore<BackupRestore> _backupRestorePersistenceStore;
        private readonly MessengerContext _messengerContext;
        /// <summary>
        /// Null at runtime until `Load` runs, and `Save` passes it on without checking.
        /// </summary>
        private BackupRestore Model { get; set; } = default!;
        private Func<string> OpenPathSelectorCallback { get; set; } = default!;
        private Action NoWritePermissionsErrorCallback { get; set; } = default!;
        private Action CannotOpenExplorerErrorCallback { get; set; } = default!;

        public override void Load()
        {
            // load model
            Model = _backupRestorePersistenceStore.Read();

            // A stored flag that is on while the path is blank is switched off in the model before
            // binding. The panel never starts in the enabled-but-no-folder state, which would
            // otherwise trigger the folder prompt.
            if (String.IsNullOrWhiteSpace(Model.AutoSavePath.Value))
                Model.EnableAutoSave.Value = false;

            // The path is bound before the flag. When the flag's value arrives, `SavePath` already
            // holds the loaded path, so the prompt pipeline's blank-path filter sees the real
            // value.
            Model.AutoSavePath.ToProperty(this, _savePath);
            Model.EnableAutoSave.ToProperty(this, _enableAutoSave);
            Model.EnableAutoRestorePrompt.ToProperty(this, _enableAutoRestorePrompt);
        }

        public override void Save()
        {
            // Blocks until the messenger finishes handling the update command, with no way to
            // cancel it.
            _messengerContext.Push<UpdateBackupRestoreOptionsCommand>(System.Threading.CancellationToken.None, new UpdateBackupRestoreOptionsCommand(Model))
                .GetAwaiter()
                .GetResult();
        }
    }
}
