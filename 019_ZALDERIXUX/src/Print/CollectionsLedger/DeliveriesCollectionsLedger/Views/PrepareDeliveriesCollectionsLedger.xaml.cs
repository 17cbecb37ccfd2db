/*
 * Deliveries collections ledger preparation screen; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.CollectionsLedger.DeliveriesCollectionsLedger.Views
{
    public partial class PrepareDeliveriesCollectionsLedger : UserControl
    {
        public PrepareDeliveriesCollectionsLedger()
            => InitializeComponent();
    }
}
