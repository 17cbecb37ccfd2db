/*
 * Declares printing a CJA24 voucher from its prepared print options.
 */
using ZALDERIX.UX.Print.Invoices.CJA24.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices
{
    public interface ICJA24VoucherPrintService
    {
        void PrintDocument(PrepareCJA24VoucherOptions options);
    }
}
