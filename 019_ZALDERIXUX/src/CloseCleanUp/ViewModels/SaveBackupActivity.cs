/*
 * Saves a backup into the folder set for automatic backups, and runs only when auto-save is
 * enabled and a folder is set. Initialize must supply the error callback before Run, because Run
 * calls it when saving throws an IOException.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ZALDERIX.Data.LocalBackupRestore;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.UX.CloseCleanUp.ViewModels;

using BackupRestore = ZALDERIX.Domain.Models.Settings.BackupRestore;

public sealed class SaveBackupActivity : Activity
{
    public SaveBackupActivity
    (
        BackupRestoreContext backupRestoreContext,
        IReadOnlyPersistenceStore<BackupRestore> backupRestoreStore
    )
    {
        BackupRestoreContext = backupRestoreContext ?? throw new ArgumentNullException(nameof(backupRestoreContext));
        BackupRestoreStore = backupRestoreStore ?? throw new ArgumentNullException(nameof(backupRestoreStore));

        SetIndeterminateProperty(isIndeterminate: true);
        SetZeroProgressProperty();
    }

    private IReadOnlyPersistenceStore<BackupRestore> BackupRestoreStore { get; }

    private BackupRestoreContext BackupRestoreContext { get; }

    private Action? SaveErrorAction { get; set; }

    public void Initialize(Action saveErrorAction)
    {
        SaveErrorAction = saveErrorAction ?? throw new ArgumentNullException(nameof(saveErrorAction));
    }

    public override async Task Run()
    {
        try
        {
            // The settings are read again rather than reused from CanRun; a folder of C:\Backups
            // yields C:\Backups followed by the default file name.
            string saveLocation = BackupRestoreStore.Read().AutoSavePath.Value;
            string fullBackupPath = Path.Combine(saveLocation, BackupRestoreContext.DefaultFilename);

            await Task.Run
            (
                async () =>
                {
                    // wrapping in Task.Run so that we don't drop File I/O onto MainThread
                    await BackupRestoreContext.Create(fullBackupPath);
                }
            ).ConfigureAwait(false);
        }
        catch (IOException)
        {
            // Only IOException is handled; any other exception from reading or saving propagates
            // to the caller of Run.
            SaveErrorAction!();
        }
    }

    public override bool CanRun()
    {
        var settings = BackupRestoreStore.Read();
        // A blank or whitespace path leaves nowhere to save, so the enabled flag is not consulted.
        if (string.IsNullOrWhiteSpace(settings.AutoSavePath.Value))
        {
            return false;
        }

        return settings.EnableAutoSave.Value;
    }
}
