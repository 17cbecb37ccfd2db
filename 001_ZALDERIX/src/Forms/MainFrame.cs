/*
 * The program's main window: a Windows Forms MDI parent named "MainFrame" (report viewers look it
 * up by that name to own their windows). It hosts the MDI children through MdiChildManager and
 * has a menu item for each job whose screen is in the build; the parts of this class in
 * MainFrame.*.cs add the help viewer, the transcript-rate settings service, the update indicator
 * and the screens of 019, each once its screen joins the build. Closing the window closes the
 * children.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Forms.Browse;
using ZALDERIX.ProductActivation;
using ZALDERIX.UX;
using ZALDERIX.UX.ProductActivation.LoadKey.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame : Form
    {
        private IServiceProvider ServiceProvider { get; }
        private DataContextBuilder DataContextBuilder { get; }
        private IAuthorizationProfilePersistenceStore AuthorizationProfileStore { get; }
        private MdiChildManager MdiChildManager { get; }

        /// <summary>
        /// Parent of the root view models shown in MDI children: a child's close request closes the
        /// current MDI child.
        /// </summary>
        private ParentShimViewModel RootViewModel { get; }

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

            MdiChildManager = new MdiChildManager(this);
            RootViewModel = new ParentShimViewModel(child => MdiChildManager.CurrentChild?.GetForm().Close());

            var statusStrip = new StatusStrip { Name = "statusStrip" };
            var menuStrip = new MenuStrip { Name = "menuStrip" };
            var helpMenu = new ToolStripMenuItem("&Help");

            InitializeTimeAttendance();
            InitializeHelp();
            InitializeTranscriptRates();

            AddInvoicesItems(menuStrip.Items);
            AddFirmsItems(menuStrip.Items);
            AddTimeAttendanceItems(menuStrip.Items);
            menuStrip.Items.Add(new ToolStripMenuItem("&Expenses", null,
                (s, a) => ShowBrowseDialog(new BrowseExpenses(BrowseMode.Browse, DataContextBuilder))));
            menuStrip.Items.Add(new ToolStripMenuItem("&Payees", null,
                (s, a) => ShowBrowseDialog(new BrowsePayees(BrowseMode.Browse, DataContextBuilder))));
            menuStrip.Items.Add(new ToolStripMenuItem("&Depreciation", null,
                (s, a) => ShowBrowseDialog(new BrowseDepreciationItems(BrowseMode.Browse, DataContextBuilder))));
            AddReportsItems(menuStrip.Items);
            menuStrip.Items.Add(new ToolStripMenuItem("&Special", null,
                new ToolStripMenuItem("&Load Activation Key...", null, (s, a) => LoadActivationKey())));
            var toolsMenu = new ToolStripMenuItem("&Tools");
            AddToolsItems(toolsMenu.DropDownItems);
            AddBackupItems(toolsMenu.DropDownItems);
            AddClientShareItems(toolsMenu.DropDownItems);
            if (toolsMenu.DropDownItems.Count > 0)
            {
                menuStrip.Items.Add(toolsMenu);
            }
            AddHelpItems(helpMenu.DropDownItems);
            InitializeUpdates(statusStrip, helpMenu.DropDownItems);
            AddAboutItems(helpMenu.DropDownItems);
            InitializeJumpstart();
            if (helpMenu.DropDownItems.Count > 0)
            {
                menuStrip.Items.Add(helpMenu);
            }

            Controls.Add(statusStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;

            FormClosed += (s, a) => MdiChildManager.CloseAll();
        }

        /// <summary>Creates the attendance screen's view model at start, when that screen is in the build.</summary>
        partial void InitializeTimeAttendance();

        /// <summary>Gives the help service this window's viewer, when the help viewer is in the build.</summary>
        partial void InitializeHelp();

        /// <summary>Sets up the transcript-rate settings service, when its window is in the build.</summary>
        partial void InitializeTranscriptRates();

        /// <summary>Shows the update indicator and its Help items, when the announcement viewer is in the build.</summary>
        partial void InitializeUpdates(StatusStrip statusStrip, ToolStripItemCollection helpItems);

        partial void AddInvoicesItems(ToolStripItemCollection items);

        partial void AddReportsItems(ToolStripItemCollection items);

        partial void AddFirmsItems(ToolStripItemCollection items);

        partial void AddTimeAttendanceItems(ToolStripItemCollection items);

        partial void AddHelpItems(ToolStripItemCollection items);

        /// <summary>Tools > Settings, Backup Settings, Transcript Rates and Federal Profile.</summary>
        partial void AddToolsItems(ToolStripItemCollection items);

        /// <summary>Tools > Save Backup and Restore Backup.</summary>
        partial void AddBackupItems(ToolStripItemCollection items);

        /// <summary>Tools > Export Clients and Import Clients.</summary>
        partial void AddClientShareItems(ToolStripItemCollection items);

        /// <summary>Help > About, when the About window is in the build.</summary>
        partial void AddAboutItems(ToolStripItemCollection items);

        /// <summary>Offers a blank slate or a backup at a first start, when that window is in the build.</summary>
        partial void InitializeJumpstart();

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
