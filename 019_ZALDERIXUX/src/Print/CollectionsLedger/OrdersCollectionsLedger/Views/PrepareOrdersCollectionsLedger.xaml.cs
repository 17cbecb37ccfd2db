/*
 * Orders collections ledger preparation screen; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.CollectionsLedger.OrdersCollectionsLedger.Views
{
    public partial class PrepareOrdersCollectionsLedger : UserControl
    {
        public PrepareOrdersCollectionsLedger()
            => InitializeComponent();
    }
}
