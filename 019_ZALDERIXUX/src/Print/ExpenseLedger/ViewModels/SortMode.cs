/*
 * Orders expense ledger rows by date or by payee.
 */
namespace ZALDERIX.UX.Print.ExpenseLedger.ViewModels
{
    public enum SortMode { Date, Payee }
}
