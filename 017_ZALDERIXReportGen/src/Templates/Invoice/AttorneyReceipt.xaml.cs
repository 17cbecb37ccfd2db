/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.Invoice
{
    /// <summary>
    /// Interaction logic for AttorneyReceipt.xaml
    /// </summary>
    public partial class AttorneyReceipt : UserControl
    {
        public AttorneyReceipt()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}
