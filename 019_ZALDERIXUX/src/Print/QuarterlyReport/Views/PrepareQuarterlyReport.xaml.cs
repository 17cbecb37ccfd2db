/*
 * Quarterly report (AO-40A) preparation screen; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.QuarterlyReport.Views
{
    public partial class PrepareQuarterlyReport : UserControl
    {
        public PrepareQuarterlyReport()
            => InitializeComponent();
    }
}
