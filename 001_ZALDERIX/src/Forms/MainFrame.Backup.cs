/*
 * MainFrame's Tools > Save Backup and Restore Backup: a backup of the data written to, or read
 * from, a file chosen in a file dialog. Before a restore the user confirms and the open screens
 * close, so that none shows the replaced data; each kind of restore failure is reported.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.Data.LocalBackupRestore;
using ZALDERIX.UX.BackupRestore.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        private const string RestoreBackupCaption = "Restore Backup";

        private BackupRestoreContext BackupRestoreContext => ServiceProvider.GetRequiredService<BackupRestoreContext>();

        partial void AddBackupItems(ToolStripItemCollection items)
        {
            items.Add(new ToolStripMenuItem("&Save Backup...", null, async (s, a) => await SaveBackup()));
            items.Add(new ToolStripMenuItem("&Restore Backup...", null, async (s, a) => await RestoreBackup()));
        }

        private async Task SaveBackup()
        {
            var filePath = new BackupRestoreFileIntentImpl(this).SelectSaveFile(BackupRestoreContext.DefaultFilename);
            if (filePath is null)
            {
                return;
            }

            try
            {
                await Task.Run(() => BackupRestoreContext.Create(filePath));
                MessageBox.Show(this, "The backup was saved to " + filePath + ".", "Save Backup",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (IOException e)
            {
                MessageBox.Show(this, "The backup could not be saved.\n\n" + e.Message, "Save Backup",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Restores a backup chosen by the user, with dialogs owned by the given window (this one by
        /// default); true when it was restored.
        /// </summary>
        private async Task<bool> RestoreBackup(IWin32Window owner = null)
        {
            owner ??= this;
            var messages = new RestoreMessageHandlerImpl(owner, RestoreBackupCaption);
            var filePath = new BackupRestoreFileIntentImpl(owner).SelectLoadFile();
            if (filePath is null || !messages.ConfirmRestore())
            {
                return false;
            }

            MdiChildManager.CloseAll();
            if (MdiChildren.Length > 0)
            {
                // A screen with unsaved changes stayed open.
                return false;
            }

            try
            {
                await Task.Run(() => BackupRestoreContext.Restore(filePath));
                MessageBox.Show(owner, "The backup was restored.", RestoreBackupCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
            {
                messages.ErrorFileNotFound();
            }
            catch (VersionException)
            {
                messages.ErrorFileTooNew();
            }
            catch (FileCorruptException)
            {
                messages.ErrorFileCorrupt();
            }
            catch (IOException e) when (e.HResult == unchecked((int)0x80070020) || e.HResult == unchecked((int)0x80070780))
            {
                // ERROR_SHARING_VIOLATION, ERROR_CANT_ACCESS_FILE
                messages.ErrorFileInUse();
            }

            return false;
        }
    }
}
