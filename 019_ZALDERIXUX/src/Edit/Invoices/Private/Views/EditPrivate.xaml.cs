/*
 * The private invoice editor's view; its message boxes come through the user-interaction hosts in
 * the XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.Invoices.Private.Views
{
    public partial class EditPrivate : UserControl
    {
        public EditPrivate()
        {
            InitializeComponent();
        }
    }
}
