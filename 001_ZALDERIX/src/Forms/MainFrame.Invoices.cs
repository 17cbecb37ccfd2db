/*
 * MainFrame's Invoices item: the invoice list, with its editors, in an MDI child. Its view model
 * is made once, at start. The list is handed its delete confirmation and print services by
 * InitializeInvoices, which invoice printing implements with the four print services.
 */
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.Root.Invoices.ViewModels;
using ZALDERIX.UX.Root.Invoices.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        private InvoicesRootViewModel? InvoicesRootViewModel { get; set; }

        partial void AddInvoicesItems(ToolStripItemCollection items)
        {
            InvoicesRootViewModel = new InvoicesRootViewModel(DataContextBuilder,
                ServiceProvider.GetRequiredService<IRepositoryMessenger>(),
                ServiceProvider.GetRequiredService<IInvoiceQueryRepository>());

            items.Add(new ToolStripMenuItem("&Invoices", null, (s, a) => MdiChildManager.Show(() =>
            {
                var view = new InvoicesRoot { DataContext = InvoicesRootViewModel };
                InitializeInvoices(view, InvoicesRootViewModel);
                return new InvoicesChildHost(view);
            })));
        }

        /// <summary>
        /// Calls <see cref="InvoicesRootViewModel.Initialize"/> with <see cref="ConfirmDeleteInvoice"/> and
        /// the AO44, CJA24, SF1034 and private print services owned by the view, when they are in the build.
        /// </summary>
        partial void InitializeInvoices(InvoicesRoot view, InvoicesRootViewModel viewModel);

        /// <summary>Asks before an invoice is deleted, naming it by its number.</summary>
        private bool ConfirmDeleteInvoice(int invoiceNumber) =>
            MessageBox.Show(this, $"Delete invoice {invoiceNumber}?", "Delete Invoice",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
    }
}
