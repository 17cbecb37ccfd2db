/*
 * Code-behind of the transcript collections ledger user control; its constructor only calls
 * InitializeComponent, which loads the markup defined in XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.TranscriptCollectionsLedger.Views
{
    /// <summary>
    /// Interaction logic for TranscriptCollectionsLedger.xaml
    /// </summary>
    public partial class TranscriptCollectionsLedger : UserControl
    {
        public TranscriptCollectionsLedger()
        {
            InitializeComponent();
        }
    }
}
