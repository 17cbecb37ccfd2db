/*
 * Expense filter for the ledger; All, the default, includes both kinds.
 */
namespace ZALDERIX.UX.Print.ExpenseLedger.ViewModels
{
    public enum ExpenseType { All, Official, Private }

}
