/*
 * Declares AO44 printing: the invoice document call returns nothing, while the attorney and clerk
 * receipt calls return tasks the caller can await.
 */
using System.Threading.Tasks;
using ZALDERIX.ReportGen;
using ZALDERIX.UX.Print.Invoices.AO44.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices
{
    public interface IAO44InvoicePrintService
    {
        void PrintDocument(ZALDERIX.UX.Print.Invoices.AO44.ViewModels.PrepareAO44InvoiceOptions options);
        Task PrintAttorneyReceipt(ReceiptReportOptions options);
        Task PrintClerkReceipt(ReceiptReportOptions options);
    }
}
