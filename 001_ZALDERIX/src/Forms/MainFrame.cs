/*
 * The program's main window: a Windows Forms MDI parent named "MainFrame" (report viewers look it
 * up by that name to own their windows). It hosts the MDI children through MdiChildManager, gives
 * the help service its view, sets up the transcript-rate settings service, and shows the update
 * indicator in its status strip, checking for updates once it is shown. Its menu opens each job
 * whose screen is in the build. Closing it closes the children and the transcript-rate window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Forms.Browse;
using ZALDERIX.ProductActivation;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Update;
using ZALDERIX.UX;
using ZALDERIX.UX.Browse.Firms.ViewModels;
using ZALDERIX.UX.Browse.Firms.Views;
using ZALDERIX.UX.Documentation;
using ZALDERIX.UX.ProductActivation.LoadKey.Views;
using ZALDERIX.UX.Root.TimeAttendance.ViewModels;
using ZALDERIX.UX.Root.Views;
using ZALDERIX.UX.TranscriptRates;

namespace ZALDERIX.Forms
{
    public sealed class MainFrame : Form
    {
        private IServiceProvider ServiceProvider { get; }
        private DataContextBuilder DataContextBuilder { get; }
        private IAuthorizationProfilePersistenceStore AuthorizationProfileStore { get; }
        private MdiChildManager MdiChildManager { get; }
        private UpdateIndicator UpdateIndicator { get; }

        /// <summary>
        /// Parent of the root view models shown in MDI children: a child's close request closes the
        /// current MDI child.
        /// </summary>
        private ParentShimViewModel RootViewModel { get; }

        /// <summary>Created at start, so the attendance screen keeps its state while its window is closed.</summary>
        private TimeAttendanceRootViewModel TimeAttendanceRootViewModel { get; }

        /// <summary>True when an activation key given on the command line was loaded at start.</summary>
        public bool ContinueToMainProgram { get; }

        public MainFrame(IServiceProvider serviceProvider, bool continueToMainProgram)
        {
            ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
            ContinueToMainProgram = continueToMainProgram;
            DataContextBuilder = serviceProvider.GetRequiredService<DataContextBuilder>();
            AuthorizationProfileStore = serviceProvider.GetRequiredService<IAuthorizationProfilePersistenceStore>();

            Name = "MainFrame";
            Text = EnvironmentInfo.ProductName;
            IsMdiContainer = true;
            WindowState = FormWindowState.Maximized;
            StartPosition = FormStartPosition.CenterScreen;
            MinimumSize = new Size(800, 600);
            Font = new Font("Segoe UI", 9F);

            var statusStrip = new StatusStrip { Name = "statusStrip" };
            var updateProgressBar = new ToolStripProgressBar { Name = "updateProgressBar", Visible = false };
            var updateLabel = new ToolStripStatusLabel { Name = "updateLabel" };
            statusStrip.Items.Add(updateLabel);
            statusStrip.Items.Add(updateProgressBar);

            var channelItem = new ToolStripMenuItem("Update channel: undefined") { Enabled = false };
            var menuStrip = BuildMenu(channelItem);

            Controls.Add(statusStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;

            MdiChildManager = new MdiChildManager(this);
            HelpService.Instance.UseView(new MainFrameHelpServiceView(HelpService.Instance, this));
            TranscriptRateSettingsService.Instance = new TranscriptRateSettingsService(DataContextBuilder);

            UpdateIndicator = new UpdateIndicator(statusStrip, updateProgressBar, updateLabel, channelItem,
                isOnline: true, serviceProvider.GetRequiredService<IUpdater>(), serviceProvider);

            RootViewModel = new ParentShimViewModel(child => MdiChildManager.CurrentChild?.GetForm().Close());
            TimeAttendanceRootViewModel = new TimeAttendanceRootViewModel(RootViewModel, DataContextBuilder,
                serviceProvider.GetRequiredService<IRepositoryMessenger>());

            // The strip's handle exists once the window is shown; the check reports through it.
            Shown += (s, a) => _ = UpdateIndicator.CheckForUpdates(false);
            FormClosed += (s, a) =>
            {
                MdiChildManager.CloseAll();
                TranscriptRateSettingsService.Instance.EnsureViewClosed();
            };
        }

        private MenuStrip BuildMenu(ToolStripMenuItem channelItem)
        {
            var menuStrip = new MenuStrip { Name = "menuStrip" };

            menuStrip.Items.Add(new ToolStripMenuItem("&Firms", null, (s, a) => ShowFirms()));
            menuStrip.Items.Add(new ToolStripMenuItem("&Time && Attendance", null, (s, a) => ShowTimeAttendance()));
            menuStrip.Items.Add(new ToolStripMenuItem("&Expenses", null,
                (s, a) => ShowBrowseDialog(new BrowseExpenses(BrowseMode.Browse, DataContextBuilder))));
            menuStrip.Items.Add(new ToolStripMenuItem("&Payees", null,
                (s, a) => ShowBrowseDialog(new BrowsePayees(BrowseMode.Browse, DataContextBuilder))));
            menuStrip.Items.Add(new ToolStripMenuItem("&Depreciation", null,
                (s, a) => ShowBrowseDialog(new BrowseDepreciationItems(BrowseMode.Browse, DataContextBuilder))));
            menuStrip.Items.Add(new ToolStripMenuItem("&Special", null,
                new ToolStripMenuItem("&Load Activation Key...", null, (s, a) => LoadActivationKey())));
            menuStrip.Items.Add(new ToolStripMenuItem("&Help", null,
                new ToolStripMenuItem("&Contents", null, (s, a) => HelpService.Instance.Show()) { ShortcutKeys = Keys.F1 },
                new ToolStripMenuItem("&Announcements", null, (s, a) => UpdateIndicator.ViewAnnouncements()),
                new ToolStripMenuItem("Check for &Updates", null, (s, a) => _ = UpdateIndicator.CheckForUpdates(true)),
                new ToolStripSeparator(),
                channelItem));

            return menuStrip;
        }

        private void ShowFirms()
        {
            MdiChildManager.Show(() => new BrowseFirmsChildHost(new BrowseFirms
            {
                DataContext = new BrowseFirmsViewModel(RootViewModel, DataContextBuilder)
            }));
        }

        private void ShowTimeAttendance()
        {
            MdiChildManager.Show(() => new BrowseAttendanceChildHost(new TimeAttendanceRoot
            {
                DataContext = TimeAttendanceRootViewModel
            }));
        }

        /// <summary>Opens a key file and loads it; the result is shown to the user.</summary>
        private void LoadActivationKey()
        {
            LoadKeyHelpers.OpenAndLoad(path => ActivationHelper.LoadActivationKey(path, AuthorizationProfileStore));
        }

        /// <summary>Shows a browse form for a Windows Forms list as a dialog of this window.</summary>
        private void ShowBrowseDialog(BrowseBase browse)
        {
            using (browse)
            {
                browse.ShowDialog(this);
            }
        }
    }
}
