/*
 * Declares starting a new invoice from an existing one's integer id and copy options.
 */
using System.Windows;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.UX.Root.Invoices.ViewModels
{
    public interface ILoadNewFromExisting
    {
        void LoadNewFromExisting(int id, CopyInvoiceOptions options);
    }
}
