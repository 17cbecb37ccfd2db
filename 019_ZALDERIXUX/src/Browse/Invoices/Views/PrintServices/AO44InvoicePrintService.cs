/*
 * Prints AO44 receipts and opens the AO44 preparation dialog, using the owner element and
 * ReportServices held by InvoicePrintServiceBase. Each receipt method converts the domain invoice
 * into an AO44Invoice view. It then combines that view with the stored personal display
 * preferences and the federal district information. The two methods differ only in whether an
 * attorney or a clerk receipt report is rendered and printed.
 */
using System.Threading.Tasks;
using System.Windows;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.Templates.Invoice.ViewModels;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;
using ZALDERIX.UX.Print.Invoices.AO44.ViewModels;
using ZALDERIX.UX.Print.Invoices.AO44.Views;

namespace ZALDERIX.UX.Browse.Invoices.Views.PrintServices
{
    public sealed class AO44InvoicePrintService : InvoicePrintServiceBase, IAO44InvoicePrintService
    {
        public AO44InvoicePrintService(DependencyObject owner, ReportServices services) : base(owner, services)
        {
        }

        public async Task PrintAttorneyReceipt(ReceiptReportOptions options)
        {
            var view = new AO44Invoice().FromDomainModel(options.Invoice);

            var templateData = new ReceiptViewModel
                (
                    invoice: view,
                    personalDisplayPreferences: options.PersonalContactStore.Read().Display,
                    federalDistrictInformation: options.FederalDistrictInformationStore.Read()
                );

            var report = new AttorneyReceiptReport(ReportServices, templateData);

            // Rendering is awaited first, so Print runs on a finished report. The clerk receipt
            // follows the same order.
            await report.Render();
            report.Print();
        }

        public async Task PrintClerkReceipt(ReceiptReportOptions options)
        {
            var view = new AO44Invoice().FromDomainModel(options.Invoice);

            var templateData = new ReceiptViewModel
                (
                    invoice: view,
                    personalDisplayPreferences: options.PersonalContactStore.Read().Display,
                    federalDistrictInformation: options.FederalDistrictInformationStore.Read()
                );

            var report = new ClerkReceiptReport(ReportServices, templateData);

            await report.Render();
            report.Print();
        }

        public void PrintDocument(PrepareAO44InvoiceOptions options)
        {
            // Null options fail here, before any window or view model is created.
            if (options is null)
            {
                throw new System.ArgumentNullException(nameof(options));
            }

            var view = new PrepareAO44Invoice();
            // The CJA24 service also passes the 400 argument, but the Private and SF1034 services
            // leave it off.
            var window = new WindowHostBase(view, "Prepare AO44 Invoice", 400);

            var viewModel = new PrepareAO44InvoiceViewModel(ReportServices, options);

            // The view model is assigned before ShowDialog, so the view's bindings see it when the
            // window first appears.
            window.DataContext = viewModel;
            window.ShowDialog(Owner);
        }
    }
}
