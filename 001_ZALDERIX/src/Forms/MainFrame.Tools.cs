/*
 * MainFrame's Tools menu: the settings window (also opened on its backup panel), the transcript
 * rates window and the federal profile, each as a dialog of MainFrame but the rates window, which
 * the service shows on its own.
 */
using System.Windows.Forms;
using ZALDERIX.UX;
using ZALDERIX.UX.Settings;
using ZALDERIX.UX.SetUpFederalProfile;
using ZALDERIX.UX.TranscriptRates;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        partial void AddToolsItems(ToolStripItemCollection items)
        {
            items.Add(new ToolStripMenuItem("&Tools", null,
                new ToolStripMenuItem("&Settings...", null, (s, a) => SettingsService.Instance.GetView().ShowDialog(this)),
                new ToolStripMenuItem("&Backup Settings...", null, (s, a) => SettingsService.Instance.GetBackupRestoreView().ShowDialog(this)),
                new ToolStripMenuItem("&Transcript Rates...", null, (s, a) => TranscriptRateSettingsService.Instance.Show()),
                new ToolStripMenuItem("&Federal Profile...", null, (s, a) => SetUpFederalProfileService.Instance.UICreateWindow().Item2.ShowDialog(this))));
        }
    }
}
