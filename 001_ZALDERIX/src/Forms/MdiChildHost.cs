using System.Windows;
using System.Windows.Forms;
using ZALDERIX.UX;

namespace ZALDERIX.Forms
{
    /// <summary>
    /// A form always made ready to fit into an MDI parent form.
    /// </summary>
    public abstract class MdiChildHost : WinFormsWindowHostBase, IMainFrameChild
    {
        /// <summary>
        /// Returns this
        /// </summary>
        /// <returns>this</returns>
        public Form GetForm() => this;

        /// <summary>
        /// Execute this MDI child
        /// </summary>
        /// <param name="content">UIElement to display in this child window</param>
        /// <param name="caption">Caption text</param>
        public MdiChildHost(FrameworkElement content, string caption) : base(content, caption)
        {
        }

        /// <summary>
        /// To show PopupWindows (currently)
        /// </summary>
        /// <param name="charCode">Unused</param>
        /// <returns>Always false</returns>
        protected override bool ProcessDialogChar(char charCode) => false;

        /// <summary>
        /// Each implementation specifies what should happen to its form when another form is about to display on the MDI parent.
        /// </summary>
        /// <returns><see cref="SuspendResult"/> indicating how to treat the suspended form</returns>
        public abstract SuspendResult Suspend();
    }

    /// <summary>
    /// Host for the invoice list and its editors (<see cref="ZALDERIX.UX.Root.Invoices.Views.InvoicesRoot"/>).
    /// </summary>
    public sealed class InvoicesChildHost : MdiChildHost
    {
        public InvoicesChildHost(FrameworkElement content) : base(content, "Invoices")
        {
        }

        public override SuspendResult Suspend() => SuspendResult.Suspend;
    }

    /// <summary>
    /// Host for <see cref="BrowseFirms"/>.
    /// </summary>
    public sealed class BrowseFirmsChildHost : MdiChildHost
    {
        public BrowseFirmsChildHost (FrameworkElement content) : base (content, "Firms")
        {
        }

        public override SuspendResult Suspend() => SuspendResult.Suspend;
    }

    /// <summary>
    /// Host for <see cref="BrowseClients"/>
    /// </summary>
    public sealed class BrowseClientsChildHost : MdiChildHost
    {
        public BrowseClientsChildHost (FrameworkElement content) : base(content, "Clients")
        {
        }

        public override SuspendResult Suspend() => SuspendResult.Suspend;
    }

    public sealed class BrowseAttendanceChildHost : MdiChildHost
    {
        public BrowseAttendanceChildHost(FrameworkElement content) : base(content, "Time & Attendance")
        {
        }

        public override SuspendResult Suspend() => SuspendResult.Suspend;
    }
}
