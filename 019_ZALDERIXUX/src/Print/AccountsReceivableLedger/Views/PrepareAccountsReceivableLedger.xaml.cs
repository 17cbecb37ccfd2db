/*
 * Accounts receivable ledger preparation screen; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.AccountsReceivableLedger.Views
{
    public partial class PrepareAccountsReceivableLedger : UserControl
    {
        public PrepareAccountsReceivableLedger()
            => InitializeComponent();
    }
}
