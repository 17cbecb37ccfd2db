/*
 * Opens the CJA24 voucher preparation dialog. A PrepareCJA24Voucher view is hosted in a
 * WindowHostBase, bound to a view model built from ReportServices and the caller's options, and
 * shown with the base class's owner.
 */
using System.Windows;
using ZALDERIX.ReportGen;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;
using ZALDERIX.UX.Print.Invoices.CJA24.ViewModels;
using ZALDERIX.UX.Print.Invoices.CJA24.Views;

namespace ZALDERIX.UX.Browse.Invoices.Views.PrintServices
{
    public sealed class CJA24VoucherPrintService : InvoicePrintServiceBase, ICJA24VoucherPrintService
    {
        public CJA24VoucherPrintService(DependencyObject owner, ReportServices services) : base(owner, services)
        {
        }

        public void PrintDocument(PrepareCJA24VoucherOptions options)
        {
            // Null options throw before any window is created.
            if(options is null)
            {
                throw new System.ArgumentNullException(nameof(options));
            }

            var view = new PrepareCJA24Voucher();
            var window = new WindowHostBase(view, "Prepare CJA24 Voucher", 400);
            var viewModel = new PrepareCJA24VoucherViewModel(ReportServices, options);

            // Assigned before ShowDialog so the view's bindings have it from the first display.
            window.DataContext = viewModel;
            window.ShowDialog(Owner);
        }
    }
}
