/*
 * The duplicate popup: the kind of the new invoice and what to copy from the selected one.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Browse.Invoices.Views
{
    public partial class CopyInvoiceOptions : UserControl
    {
        public CopyInvoiceOptions()
        {
            InitializeComponent();
        }
    }
}
