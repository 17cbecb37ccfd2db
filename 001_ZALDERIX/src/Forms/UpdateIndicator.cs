/*
 * Drives a status-strip indicator for application updates. When online, CheckForUpdates shows the
 * progress bar, reads the update channel and announcements, and runs the updater's
 * check-and-download with progress reporting. It then sets the label to a downloaded,
 * announcement, no-update or error state. Code after the awaits may run off the UI thread because
 * of ConfigureAwait(false), so each control change goes through Strip.Invoke. Styles are applied
 * by SetLabelStyle, which also stores the action run by the label's Click handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ZALDERIX.Services.Update;
using ZALDERIX.Services.Update.Channels;
using ZALDERIX.UX;
using ZALDERIX.UX.UpdateAnnouncement.ViewModels;
using ZALDERIX.UX.UpdateAnnouncement.Views;
using WinForms = System.Windows.Forms;

namespace ZALDERIX.Forms
{
    public sealed class UpdateIndicator
    {
        private WinForms.ToolStrip Strip { get; }
        private WinForms.ToolStripProgressBar ProgressBar { get; }
        private WinForms.ToolStripLabel Label { get; }
        private WinForms.ToolStripMenuItem ChannelNameItem { get; }
        private IUpdater Updater { get; }
        private IServiceProvider ServiceProvider { get; }
        private IUpdateChannelService UpdateChannelService { get; }
        private ILogger Logger { get; }
        /// <summary>
        /// Null until announcements have been fetched; every reader treats null as zero
        /// announcements.
        /// </summary>
        private IReadOnlyList<Announcement> UpdateAnnouncements { get; set; } = null;
        /// <summary>
        /// When false, CheckForUpdates only shows "Offline mode" and contacts nothing.
        /// </summary>
        public bool IsOnline { get; set; }

        public UpdateIndicator(WinForms.ToolStrip strip,
                               WinForms.ToolStripProgressBar progressBar,
                               WinForms.ToolStripLabel label,
                               WinForms.ToolStripMenuItem channelNameItem,
                               bool isOnline,
                               IUpdater updater,
                               IServiceProvider serviceProvider)
        {
            Strip = strip;
            ProgressBar = progressBar;
            Label = label;
            ChannelNameItem = channelNameItem;
            IsOnline = isOnline;
            Updater = updater;
            ServiceProvider = serviceProvider;

            // GetRequiredService throws if the service is not registered, so construction fails
            // early rather than at the first check.
            UpdateChannelService = ServiceProvider.GetRequiredService<IUpdateChannelService>();
            Logger = ServiceProvider.GetRequiredService<ILogger<UpdateIndicator>>();

            // Save the label's normal font info.
            NormalFont = Label.Font;
            // Bold variant of the label's original font, shared by the error, downloaded and
            // announcement styles.
            BoldFont = new Font(NormalFont, FontStyle.Bold);

            // The handler reads LabelOnClick at click time, so SetLabelStyle can swap or clear the
            // action without re-subscribing; a null action makes the click do nothing.
            Label.Click += (s, a) => LabelOnClick?.Invoke();
        }

        public void ViewAnnouncements()
        {
            var viewer = new UpdateAnnouncementViewerWindow
            {
                DataContext = new UpdateAnnouncementViewerViewModel(UpdateAnnouncements ?? Array.Empty<Announcement>(),
                                                                    ServiceProvider)
            };
            // Modal to the strip's form and blocks until closed, so it must run on the UI thread,
            // which is why CheckForUpdates reaches it through Strip.Invoke.
            viewer.ShowDialog(Strip.FindForm());
        }

        public async Task CheckForUpdates(bool refreshCache)
        {
            if (this.IsOnline) // If Offline - Skip update check
            {
                Strip.Invoke(new Action(() =>
                {
                    ProgressWorking();
                    LabelNormal("Checking for updates...");
                }));

                // Count captured before the fetch so that growth can be detected once the check
                // has finished.
                var previousUpdateAnnouncementCount = UpdateAnnouncements?.Count ?? 0;

                if (refreshCache)
                {
                    // Expires update info cache.
                    UpdateChannelService.ExpireCachedInfo();
                }

                var channel = await UpdateChannelService.GetUpdateChannel().ConfigureAwait(false);
                // A null channel shows as undefined; otherwise the name is quoted, e.g. beta
                // becomes Update channel: 'beta'.
                var channelNameAsText = channel is null ? "undefined" : $"'{channel}'";
                // Control.Invoke is synchronous, so the menu text is set before the announcements
                // are requested.
                Strip.Invoke(new Func<string>(() => ChannelNameItem.Text = $"Update channel: {channelNameAsText}"));

                // Fetched outside the try, so an exception here leaves CheckForUpdates directly
                // instead of reaching OnUpdateError.
                UpdateAnnouncements = await UpdateChannelService.GetAnnouncements().ConfigureAwait(false);

                try
                {
                    var available = await Updater.CheckForUpdatesAndDownload(progress =>
                    {
                        // Each progress report is written on the UI thread into the 0-100 range
                        // that ProgressWorking set.
                        Strip.Invoke(new Func<int>(() => ProgressBar.Value = progress));
                    }).ConfigureAwait(false);

                    // Reached only when the check completed; an exception skips it and goes to
                    // OnUpdateError.
                    OnUpdateDownloaded(available);
                }
                catch (Exception e) // Can't connect to update server. Troubleshoot?
                {
                    Logger.LogWarning(e, "Couldn't check for updates.");
                    OnUpdateError();
                }

                // Example: 2 announcements before and 3 after opens the viewer; 3 and 3, or a drop
                // to 0, does not.
                if (previousUpdateAnnouncementCount < (UpdateAnnouncements?.Count ?? 0))
                {
                    // New announcements detected on this update; present on main thread.
                    Strip.Invoke(new Action(ViewAnnouncements));
                }
            }
            else
            {
                // Skip update check
                Strip.Invoke(new Action(() =>
                {
                    ProgressIdle();
                    LabelNormal("Offline mode");
                }));
            }
        }

        /// <summary>
        /// Even when the server can't be reached, announcements fetched earlier take precedence
        /// over the error text.
        /// </summary>
        private void OnUpdateError()
        {
            // Can't connect to update server. Troubleshoot?
            Strip.Invoke(new Action(() =>
            {
                ProgressIdle();
                // A null list makes this comparison false, so that case falls through to the error
                // text.
                if (UpdateAnnouncements?.Count > 0)
                {
                    LabelAnnouncement("Click to read announcement");
                }
                else
                {
                    LabelError("Can't connect to update server.");
                }
            }));
        }

        /// <summary>
        /// Picks one label state by priority: a downloaded update first, then any announcements,
        /// then a plain no-updates message.
        /// </summary>
        private void OnUpdateDownloaded(bool available)
        {
            // Hide progress bar and select label
            Strip.Invoke(new Action(() =>
            {
                ProgressIdle();
            }));
            if (available)
            {
                Strip.Invoke(new Action(() =>
                {
                    LabelDownloaded("Update downloaded. Relaunch to apply.");
                }));
            }
            else if (UpdateAnnouncements?.Count > 0)
            {
                Strip.Invoke(new Action(() =>
                {
                    LabelAnnouncement("Click to read announcement");
                }));
            }
            else
            {
                Strip.Invoke(new Action(() =>
                {
                    LabelNormal("No updates available.");
                }));
            }
        }

        /// <summary>
        /// Sets the appearance and text of the update indicator to reflect its normal (i.e., message) state.
        /// </summary>
        private void LabelNormal(string message) =>
            SetLabelStyle(new LabelStyle { Text = message });

        /// <summary>
        /// Sets the appearance and text of the update indicator to reflect its error state.
        /// </summary>
        private void LabelError(string message) =>
            SetLabelStyle(new LabelStyle
            {
                Text = message,
                Font = ErrorFont,
                ForeColor = ErrorForeColor,
                BackColor = ErrorBackColor
            });

        /// <summary>
        /// Sets the appearance and text of the update indicator to reflect its downloaded state.
        /// </summary>
        private void LabelDownloaded(string message) =>
            SetLabelStyle(new LabelStyle
            {
                Text = message,
                Font = DownloadedFont,
                ForeColor = DownloadedForeColor,
                BackColor = DownloadedBackColor,
            });

        /// <summary>
        /// Uses the bold font and yellow background of the downloaded state but keeps the default
        /// fore color; it is the only style that sets OnClick, which turns the label into a link.
        /// </summary>
        private void LabelAnnouncement(string message) =>
            SetLabelStyle(new LabelStyle
            {
                Text = message,
                Font = DownloadedFont,
                BackColor = DownloadedBackColor,
                OnClick = ViewAnnouncements
            });

        /// <summary>
        /// Sets the appearance and value of the update indicator progress bar to reflect that work is in progress.
        /// </summary>
        private void ProgressWorking()
        {
            ProgressBar.Visible = true;
            // Blocks style with a 0-100 range matches the percentage values written by the
            // progress callback.
            ProgressBar.Style = WinForms.ProgressBarStyle.Blocks;
            ProgressBar.Minimum = 0;
            ProgressBar.Maximum = 100;
        }

        /// <summary>
        /// Sets the appearance and value of the update indicator progress bar to reflect that it's idle.
        /// </summary>
        private void ProgressIdle()
        {
            // Only hides the bar; its last Value stays until the next progress report overwrites
            // it.
            ProgressBar.Visible = false;
        }

        /// <summary>
        /// Captured once at construction so that any style without a font restores the label's
        /// original look.
        /// </summary>
        private Font NormalFont { get; }
        private Color NormalForeColor => WinForms.Control.DefaultForeColor;
        private Color NormalBackColor => WinForms.Control.DefaultBackColor;
        private Font BoldFont { get; }

        private Font ErrorFont => BoldFont;
        private Color ErrorForeColor => Color.DarkRed;
        private Color ErrorBackColor => NormalBackColor;

        private Font DownloadedFont => BoldFont;
        private Color DownloadedForeColor => NormalForeColor;
        private Color DownloadedBackColor => Color.Yellow;

        private Action LabelOnClick { get; set; }

        /// <summary>
        /// Every label property is reset on each call: a style field left null falls back to the
        /// normal font or colours, and a null OnClick clears the link look and the click action, so
        /// nothing carries over from the previous state.
        /// </summary>
        private void SetLabelStyle(LabelStyle style)
        {
            Label.Text = style.Text;
            Label.Font = style.Font ?? NormalFont;
            Label.ForeColor = style.ForeColor ?? NormalForeColor;
            Label.BackColor = style.BackColor ?? NormalBackColor;
            Label.IsLink = !(style.OnClick is null);
            LabelOnClick = style.OnClick;
        }
    }
}
