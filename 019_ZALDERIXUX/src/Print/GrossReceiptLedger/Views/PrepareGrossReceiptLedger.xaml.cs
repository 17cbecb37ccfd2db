/*
 * Code-behind for the gross receipts ledger screen; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.GrossReceiptLedger.Views;

public partial class PrepareGrossReceiptLedger : UserControl
{
    public PrepareGrossReceiptLedger()
     => InitializeComponent();
}
