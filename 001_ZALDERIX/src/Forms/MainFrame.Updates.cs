/*
 * MainFrame's update indicator: update status and download progress in the status strip, checked
 * once the window is shown; Help > Announcements, Check for Updates and the update channel.
 */
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.Services.Update;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        private UpdateIndicator? UpdateIndicator { get; set; }

        partial void InitializeUpdates(StatusStrip statusStrip, ToolStripItemCollection helpItems)
        {
            var updateLabel = new ToolStripStatusLabel { Name = "updateLabel" };
            var updateProgressBar = new ToolStripProgressBar { Name = "updateProgressBar", Visible = false };
            statusStrip.Items.Add(updateLabel);
            statusStrip.Items.Add(updateProgressBar);
            var channelItem = new ToolStripMenuItem("Update channel: undefined") { Enabled = false };

            var indicator = new UpdateIndicator(statusStrip, updateProgressBar, updateLabel, channelItem,
                isOnline: true, ServiceProvider.GetRequiredService<IUpdater>(), ServiceProvider);
            UpdateIndicator = indicator;

            helpItems.Add(new ToolStripMenuItem("&Announcements", null, (s, a) => indicator.ViewAnnouncements()));
            helpItems.Add(new ToolStripMenuItem("Check for &Updates", null, (s, a) => _ = indicator.CheckForUpdates(true)));
            helpItems.Add(new ToolStripSeparator());
            helpItems.Add(channelItem);

            // The strip's handle exists once the window is shown; the check reports through it.
            Shown += (s, a) => _ = indicator.CheckForUpdates(false);
        }
    }
}
