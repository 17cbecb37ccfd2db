/*
 * Asks for confirmation before a restore and reports each kind of restore failure in a message
 * box owned by the given window, under the given caption. The handler is made on the owner's UI
 * thread, and the failures are shown on that thread, as a restore may report them from a
 * thread-pool thread after ConfigureAwait(false).
 */
using System;
using System.Windows.Forms;
using System.Windows.Threading;

namespace ZALDERIX.UX.BackupRestore.Views
{
    public sealed class RestoreMessageHandlerImpl : IRestoreMessageHandler
    {
        private IWin32Window Owner { get; }
        private string Caption { get; }
        private Dispatcher Dispatcher { get; } = Dispatcher.CurrentDispatcher;

        public RestoreMessageHandlerImpl(IWin32Window owner, string caption)
        {
            Owner = owner ?? throw new ArgumentNullException(nameof(owner));
            Caption = caption;
        }

        public bool ConfirmRestore() => MessageBox.Show(Owner,
            "Restoring a backup replaces all of the data on this computer with the data in the backup.\n\nDo you want to continue?",
            Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;

        public void ErrorFileTooNew() => Error(
            "This backup was created with a newer version of the program. Update the program, then try again.");

        public void ErrorFileCorrupt() => Error(
            "The backup file is damaged and cannot be restored.");

        public void ErrorFileNotFound() => Error(
            "The backup file could not be found. It may have been moved or deleted.");

        public void ErrorFileInUse() => Error(
            "The backup file is in use by another program. Close the other program, then try again.");

        private void Error(string message) => Dispatcher.Invoke(() =>
            MessageBox.Show(Owner, message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error));
    }
}
