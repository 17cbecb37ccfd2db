/*
 * Annual report (AO-40B) preparation screen; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.AnnualReport.Views
{
    public partial class PrepareAnnualReport : UserControl
    {
        public PrepareAnnualReport()
            => InitializeComponent();
    }
}
