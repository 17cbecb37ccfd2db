/*
 * Declares printing an SF1034 voucher from its prepared print options.
 */
using ZALDERIX.UX.Print.Invoices.SF1034.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices
{
    public interface ISF1034VoucherPrintService
    {
        void PrintDocument(PrepareSF1034VoucherOptions options);
    }
}
