/*
 * Declares printing a private invoice from the print options the caller has prepared.
 */
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Print.Invoices.Private.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices
{
    public interface IPrivateInvoicePrintService
    {
        void PrintDocument(PreparePrivateInvoiceOptions options);
    }
}
