/*
 * Orders receipt ledger rows by paid date, client or firm.
 */
namespace ZALDERIX.UX.Print.GrossReceiptLedger.ViewModels
{
    public enum SortMode { PaidDate, ClientName, FirmName }
}
