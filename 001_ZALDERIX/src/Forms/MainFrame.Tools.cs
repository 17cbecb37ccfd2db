/*
 * MainFrame's Tools > Settings, Backup Settings (the settings window opened on its backup panel),
 * Transcript Rates and Federal Profile. The settings and federal profile windows are dialogs of
 * MainFrame; the transcript rates window is shown by its service, once at a time.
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
            items.Add(new ToolStripMenuItem("Sett&ings...", null, (s, a) => SettingsService.Instance.GetView().ShowDialog(this)));
            items.Add(new ToolStripMenuItem("Bac&kup Settings...", null, (s, a) => SettingsService.Instance.GetBackupRestoreView().ShowDialog(this)));
            items.Add(new ToolStripMenuItem("Transcript R&ates...", null, (s, a) => TranscriptRateSettingsService.Instance.Show()));
            items.Add(new ToolStripMenuItem("&Federal Profile...", null, (s, a) => SetUpFederalProfileService.Instance.UICreateWindow().Item2.ShowDialog(this)));
            items.Add(new ToolStripSeparator());
        }
    }
}
