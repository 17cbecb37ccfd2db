/*
 * MainFrame's Invoices item: the invoice list and its editors in an MDI child. The print services
 * it is given print from the list, owned by its view; their report documents share this window's
 * ReportServices with the Reports menu.
 */
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.ReportGen;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.Browse.Invoices.Views.PrintServices;
using ZALDERIX.UX.Root.Invoices.ViewModels;
using ZALDERIX.UX.Root.Invoices.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        /// <summary>The report documents' services: the reporter's name and the evaluation watermark.</summary>
        private ReportServices ReportServices => _reportServices ??= new ReportServices(DataContextBuilder, AuthorizationProfileStore);
        private ReportServices? _reportServices;

        partial void AddInvoicesItems(ToolStripItemCollection items)
        {
            items.Add(new ToolStripMenuItem("&Invoices", null, (s, a) => MdiChildManager.Show(() =>
            {
                var viewModel = new InvoicesRootViewModel(DataContextBuilder,
                    ServiceProvider.GetRequiredService<IRepositoryMessenger>(),
                    ServiceProvider.GetRequiredService<IInvoiceQueryRepository>());
                var view = new InvoicesRoot { DataContext = viewModel };
                viewModel.Initialize(
                    number => MessageBox.Show(this, $"Delete invoice {number}?", "Delete Invoice",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes,
                    new AO44InvoicePrintService(view, ReportServices),
                    new CJA24VoucherPrintService(view, ReportServices),
                    new SF1034VoucherPrintService(view, ReportServices),
                    new PrivateInvoicePrintService(view, ReportServices));
                return new InvoicesChildHost(view);
            })));
        }
    }
}
