/*
 * Declares contracts for choosing backup and restore file paths, confirming a restore, and
 * reporting each distinct kind of restore failure.
 */
using System.Windows.Forms;

namespace ZALDERIX.UX.BackupRestore.Views
{
    public interface IBackupRestoreFileIntent
    {
        string SelectSaveFile(string defaultFileName);
        string SelectLoadFile();
    }

    public interface IRestoreMessageHandler
    {
        bool ConfirmRestore();
        void ErrorFileTooNew();
        void ErrorFileCorrupt();
        void ErrorFileNotFound();
        void ErrorFileInUse();
    }
}
