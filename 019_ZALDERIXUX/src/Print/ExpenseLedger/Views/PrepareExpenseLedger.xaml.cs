/*
 * Expense ledger preparation screen; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.ExpenseLedger.Views
{
    public partial class PrepareExpenseLedger : UserControl
    {
        public PrepareExpenseLedger()
            => InitializeComponent();
    }
}
