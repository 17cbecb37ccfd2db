/*
 * The quick pay popup: records or adjusts an invoice's payment.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Browse.Invoices.Views
{
    public partial class QuickPay : UserControl
    {
        public QuickPay()
        {
            InitializeComponent();
        }
    }
}
