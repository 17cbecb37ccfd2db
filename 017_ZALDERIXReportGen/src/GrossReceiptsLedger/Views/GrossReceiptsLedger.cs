/*
 * WPF user control whose content is declared entirely in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.GrossReceiptsLedger.Views
{
    /// <summary>
    /// Interaction logic for GrossReceiptsLedger.xaml
    /// </summary>
    public partial class GrossReceiptsLedger : UserControl
    {
        public GrossReceiptsLedger()
        {
            // Builds the XAML content; code touching its elements must follow this call.
            InitializeComponent();
        }
    }        
}
