/*
 * WPF user control whose constructor only builds its XAML-defined element tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.Invoice
{
    public partial class ClerkReceipt : UserControl
    {
        public ClerkReceipt()
        {
            InitializeComponent();
        }
    }
}
