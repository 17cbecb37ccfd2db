/*
 * Code-behind for a WPF user control; this partial class joins the XAML-generated part that
 * declares the layout.
 */
#region References


using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;
#endregion
namespace ZALDERIX.ReportGen.Templates.Invoice.Private
{
    public partial class PrivateInvoice : UserControl
    {

        public PrivateInvoice()
        {
            // Loads the XAML layout, so any code that uses named elements must come after this
            // call.
            InitializeComponent();
        }
    }
}
