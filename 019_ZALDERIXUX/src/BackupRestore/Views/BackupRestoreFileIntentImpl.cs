/*
 * Chooses backup files with the standard open and save dialogs, owned by the given window (a
 * Windows Forms form or a UXWindow). A cancelled dialog gives null.
 */
using System;
using System.Windows.Forms;

namespace ZALDERIX.UX.BackupRestore.Views
{
    public sealed class BackupRestoreFileIntentImpl : IBackupRestoreFileIntent
    {
        private const string BackupFilter = "Backups (*.stbackup)|*.stbackup|All files (*.*)|*.*";

        private IWin32Window Owner { get; }

        public BackupRestoreFileIntentImpl(IWin32Window owner)
        {
            Owner = owner ?? throw new ArgumentNullException(nameof(owner));
        }

        public string SelectSaveFile(string defaultFileName)
        {
            using var dialog = new SaveFileDialog
            {
                Filter = BackupFilter,
                DefaultExt = ".stbackup",
                FileName = defaultFileName,
                OverwritePrompt = true
            };

            return dialog.ShowDialog(Owner) == DialogResult.OK ? dialog.FileName : null;
        }

        public string SelectLoadFile()
        {
            using var dialog = new OpenFileDialog
            {
                Filter = BackupFilter,
                CheckFileExists = true
            };

            return dialog.ShowDialog(Owner) == DialogResult.OK ? dialog.FileName : null;
        }
    }
}
