/*
 * The SF1034 voucher editor's view; its messages come through the feedback host in the XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.Invoices.SF1034.Views
{
    public partial class EditSF1034 : UserControl
    {
        public EditSF1034()
        {
            InitializeComponent();
        }
    }
}
