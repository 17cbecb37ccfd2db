/*
 * Invoice printing: the invoice list is handed its delete confirmation and the four print
 * services, owned by its view; their report documents share the program's ReportServices with the
 * Reports menu.
 */
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.ReportGen;
using ZALDERIX.UX.Browse.Invoices.Views.PrintServices;
using ZALDERIX.UX.Root.Invoices.ViewModels;
using ZALDERIX.UX.Root.Invoices.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        /// <summary>The report documents' services (the reporter's name and the evaluation watermark), registered by Program.</summary>
        private ReportServices ReportServices => ServiceProvider.GetRequiredService<ReportServices>();

        partial void InitializeInvoices(InvoicesRoot view, InvoicesRootViewModel viewModel)
        {
            viewModel.Initialize(ConfirmDeleteInvoice,
                new AO44InvoicePrintService(view, ReportServices),
                new CJA24VoucherPrintService(view, ReportServices),
                new SF1034VoucherPrintService(view, ReportServices),
                new PrivateInvoicePrintService(view, ReportServices));
        }
    }
}
