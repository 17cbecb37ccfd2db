/*
 * MainFrame's first start: once the window is shown for the first time on this computer, the user
 * starts with a blank slate or restores a backup (Tools > Restore Backup).
 */
using System.Windows.Forms;
using ZALDERIX.UX;
using ZALDERIX.UX.Jumpstart.ViewModels;
using ZALDERIX.UX.Jumpstart.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        partial void InitializeJumpstart()
        {
            if (VersionInfo.FirstRun)
            {
                Shown += (s, a) => ShowJumpstart();
            }
        }

        private void ShowJumpstart()
        {
            var window = new JumpstartWindow();
            var viewModel = new JumpstartViewModel(
                blankSlateAction: () => window.Close(),
                restoreBackupAction: async () =>
                {
                    // The choice stays open until a backup is restored.
                    if (await RestoreBackup(window))
                    {
                        window.Close();
                    }
                });
            window.DataContext = viewModel;
            window.ShowDialog(this);
        }
    }
}
