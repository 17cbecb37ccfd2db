/*
 * Opens the private invoice preparation dialog. A PreparePrivateInvoice view is hosted in a
 * WindowHostBase, with a view model built from ReportServices and the caller's options, and shown
 * with the base class's owner.
 */
using System.Windows;
using ZALDERIX.ReportGen;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;
using ZALDERIX.UX.Print.Invoices.Private.ViewModels;
using ZALDERIX.UX.Print.Invoices.Private.Views;

namespace ZALDERIX.UX.Browse.Invoices.Views.PrintServices
{
    public sealed class PrivateInvoicePrintService : InvoicePrintServiceBase, IPrivateInvoicePrintService
    {
        public PrivateInvoicePrintService(DependencyObject owner, ReportServices services) : base(owner, services)
        {
        }

        public void PrintDocument(PreparePrivateInvoiceOptions options)
        {
            if (options is null)
            {
                throw new System.ArgumentNullException(nameof(options));
            }

            var view = new PreparePrivateInvoice();
            // Unlike the AO44 and CJA24 services, this one passes no 400 argument to the window
            // host.
            var window = new WindowHostBase(view, "Prepare Private Invoice");
            var viewModel = new PreparePrivateInvoiceViewModel(ReportServices, options);

            // Assigned before ShowDialog so the view's bindings have it from the first display.
            window.DataContext = viewModel;
            window.ShowDialog(Owner);
        }
    }
}
