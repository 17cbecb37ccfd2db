/*
 * Gives the backup view model three callbacks: a folder picker and two error messages. The view
 * model gets the user's choices and shows errors through these callbacks.
 */
using System.Windows;
using System.Windows.Controls;
using Ookii.Dialogs.Wpf;
using ZALDERIX.UX.Settings.ViewModels;

#nullable enable

namespace ZALDERIX.UX.Settings.Views
{
    public partial class BackupRestorePanel : UserControl
    {
        public BackupRestorePanel()
        {
            InitializeComponent();

            this.AttachViewModel<BackupRestorePanelViewModel>(vm =>
            {
                // Order matters here. The picker comes first, then the message for a folder it
                // cannot write to, then the message for a folder it cannot open.
                vm.Initialize(OpenPathSelector, NoWritePermissionsError, CannotOpenExplorerError);
            }, null);
        }

        /// <summary>
        /// Returns null when the user cancels or closes the dialog, and returns the chosen folder
        /// path only after a confirmed choice.
        /// </summary>
        private string? OpenPathSelector()
        {
            var dialog = new VistaFolderBrowserDialog();
            // The dialog is owned by the window that contains this panel.
            if (dialog.ShowDialog(Window.GetWindow(this)) != true)
            {
                return null;
            }

            return dialog.SelectedPath;
        }

        private void NoWritePermissionsError()
        {
            MessageBox.Show("Elbera is unable to save to this folder. Choose another folder.",
                "Automatic Save", MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        private void CannotOpenExplorerError()
        {
            MessageBox.Show("Elbera cannot open this folder. It may have been moved or deleted. Choose another folder.",
                "Automatic Save", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
