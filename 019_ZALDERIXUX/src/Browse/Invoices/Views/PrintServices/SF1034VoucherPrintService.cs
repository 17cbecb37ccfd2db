/*
 * Opens the SF1034 voucher preparation dialog. A PrepareSF1034Voucher view is hosted in a
 * WindowHostBase, with a view model built from ReportServices and the caller's options, and shown
 * with the base class's owner.
 */
using System.Windows;
using ZALDERIX.ReportGen;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;
using ZALDERIX.UX.Print.Invoices.SF1034.ViewModels;
using ZALDERIX.UX.Print.Invoices.SF1034.Views;

namespace ZALDERIX.UX.Browse.Invoices.Views.PrintServices
{
    public sealed class SF1034VoucherPrintService : InvoicePrintServiceBase, ISF1034VoucherPrintService
    {
        public SF1034VoucherPrintService(DependencyObject owner, ReportServices services) : base(owner, services)
        {
        }

        public void PrintDocument(PrepareSF1034VoucherOptions options)
        {
            if (options is null)
            {
                throw new System.ArgumentNullException(nameof(options));
            }

            var view = new PrepareSF1034Voucher();
            // As in the private invoice service, no 400 argument is passed to the window host.
            var window = new WindowHostBase(view, "Prepare SF1034 Voucher");
            var viewModel = new PrepareSF1034VoucherViewModel(ReportServices, options);

            // Assigned before ShowDialog so the view's bindings have it from the first display.
            window.DataContext = viewModel;
            window.ShowDialog(Owner);
        }
    }
}
