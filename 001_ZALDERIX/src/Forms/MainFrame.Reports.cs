/*
 * MainFrame's Reports menu: each ledger and report opens its prepare screen as a dialog of this
 * window, starting from the options saved the last time it was printed.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Query;
using ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Query;
using ZALDERIX.ReportGen;
using ZALDERIX.UX;
using ZALDERIX.UX.Print.AccountsReceivableLedger.ViewModels;
using ZALDERIX.UX.Print.AccountsReceivableLedger.Views;
using ZALDERIX.UX.Print.AnnualReport.ViewModels;
using ZALDERIX.UX.Print.AnnualReport.Views;
using ZALDERIX.UX.Print.CollectionsLedger.DeliveriesCollectionsLedger.ViewModels;
using ZALDERIX.UX.Print.CollectionsLedger.DeliveriesCollectionsLedger.Views;
using ZALDERIX.UX.Print.CollectionsLedger.OrdersCollectionsLedger.ViewModels;
using ZALDERIX.UX.Print.CollectionsLedger.OrdersCollectionsLedger.Views;
using ZALDERIX.UX.Print.ExpenseLedger.ViewModels;
using ZALDERIX.UX.Print.ExpenseLedger.Views;
using ZALDERIX.UX.Print.ExtendedAttendanceInformationLedger.ViewModels;
using ZALDERIX.UX.Print.ExtendedAttendanceInformationLedger.Views;
using ZALDERIX.UX.Print.GrossReceiptLedger.ViewModels;
using ZALDERIX.UX.Print.GrossReceiptLedger.Views;
using ZALDERIX.UX.Print.LeaveReport.ViewModels;
using ZALDERIX.UX.Print.LeaveReport.Views;
using ZALDERIX.UX.Print.QuarterlyReport.ViewModels;
using ZALDERIX.UX.Print.QuarterlyReport.Views;
using ZALDERIX.UX.Print.TimeAttendanceLedger.ViewModels;
using ZALDERIX.UX.Print.TimeAttendanceLedger.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        /// <summary>
        /// Builds the Reports menu. Its submenu holds one item per ledger or report, with a
        /// separator between the ledgers and the quarterly, annual and leave reports. Each item
        /// comes from ReportItem, given the caption, a factory for the prepare view and a factory
        /// for its view model; both factories run again on each click, so every opening starts with
        /// a fresh screen. The view models that call LoadDefaults are filled right after
        /// construction, before the window is given them. The attendance, extended attendance,
        /// annual and leave view models are built without that call.
        /// </summary>
        partial void AddReportsItems(ToolStripItemCollection items)
        {
            // This ToolStripMenuItem overload takes the submenu items as its trailing arguments.
            items.Add(new ToolStripMenuItem("&Reports", null,
                ReportItem("&Accounts Receivable Ledger...", () => new PrepareAccountsReceivableLedger(), () =>
                {
                    // Argument order varies: this view model and the leave report's take
                    // DataContextBuilder before ReportServices, while the others take them the
                    // other way round.
                    var vm = new PrepareAccountsReceivableLedgerViewModel(DataContextBuilder, ReportServices);
                    vm.LoadDefaults();
                    return vm;
                }),
                ReportItem("&Gross Receipts Ledger...", () => new PrepareGrossReceiptLedger(), () =>
                {
                    // Each opening makes its own query service over the same DataContextBuilder.
                    var vm = new PrepareGrossReceiptLedgerViewModel(ReportServices, DataContextBuilder, new GrossReceiptsLedgerReportQueryService(DataContextBuilder));
                    vm.LoadDefaults();
                    return vm;
                }),
                ReportItem("&Expense Ledger (AO-37)...", () => new PrepareExpenseLedger(), () =>
                {
                    var vm = new PrepareExpenseLedgerViewModel(ReportServices, DataContextBuilder);
                    vm.LoadDefaults();
                    return vm;
                }),
                ReportItem("A&ttendance Ledger (AO-38)...", () => new PrepareAttendanceLedger(),
                    () => new PrepareAttendanceLedgerViewModel(ReportServices, DataContextBuilder)),
                ReportItem("E&xtended Attendance Information Ledger...", () => new PrepareExtendedAttendanceInformationLedger(),
                    () => new PrepareExtendedAttendanceInformationLedgerViewModel(ReportServices, DataContextBuilder)),
                ReportItem("&Orders Collections Ledger (AO-39)...", () => new PrepareOrdersCollectionsLedger(), () =>
                {
                    var vm = new PrepareOrdersCollectionsLedgerViewModel(ReportServices, DataContextBuilder, new TranscriptCollectionsLedgerReportQueryService(DataContextBuilder));
                    vm.LoadDefaults();
                    return vm;
                }),
                ReportItem("&Deliveries Collections Ledger...", () => new PrepareDeliveriesCollectionsLedger(), () =>
                {
                    // The deliveries ledger uses the same query service type as the orders ledger,
                    // and each opening gets an instance of its own.
                    var vm = new PrepareDeliveriesCollectionsLedgerViewModel(ReportServices, DataContextBuilder, new TranscriptCollectionsLedgerReportQueryService(DataContextBuilder));
                    vm.LoadDefaults();
                    return vm;
                }),
                new ToolStripSeparator(),
                ReportItem("&Quarterly Report (AO-40A)...", () => new PrepareQuarterlyReport(), () =>
                {
                    // Of these screens, only the quarterly report is given the authorization
                    // profile store.
                    var vm = new PrepareQuarterlyReportViewModel(ReportServices, DataContextBuilder, AuthorizationProfileStore.GetInstance());
                    vm.LoadDefaults();
                    return vm;
                }),
                ReportItem("A&nnual Report (AO-40B)...", () => new PrepareAnnualReport(),
                    () => new PrepareAnnualReportViewModel(ReportServices, DataContextBuilder)),
                ReportItem("&Leave Report...", () => new PrepareLeaveReport(),
                    () => new PrepareLeaveReportViewModel(DataContextBuilder, ReportServices))));
        }

        /// <summary>A menu item that shows a prepare screen, with its view model, as a dialog of this window.</summary>
        private ToolStripMenuItem ReportItem(string text, Func<FrameworkElement> createView, Func<UXViewModel> createViewModel)
        {
            // The view and view model factories run inside the click handler, not when the menu is
            // built.
            return new ToolStripMenuItem(text, null, (s, a) =>
            {
                // The caption becomes the window title with every ampersand removed and trailing
                // dots trimmed, so &Expense Ledger (AO-37)... gives Expense Ledger (AO-37).
                var window = new WindowHostBase(createView(), text.Replace("&", string.Empty).TrimEnd('.'), 400)
                {
                    DataContext = createViewModel()
                };
                window.ShowDialog(this);
            });
        }
    }
}
