/*
 * The CJA24 voucher editor's view; its message boxes come through the user-interaction hosts in
 * the XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.Views
{
    public partial class EditCJA24 : UserControl
    {
        public EditCJA24()
        {
            InitializeComponent();
        }
    }
}
