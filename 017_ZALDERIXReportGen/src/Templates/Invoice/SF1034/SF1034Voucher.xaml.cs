using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.Invoice.SF1034
{
    /// <summary>
    /// Interaction logic for SF1034Voucher.xaml
    /// </summary>
    public partial class SF1034Voucher : UserControl
    {
        public SF1034Voucher()
        {
            InitializeComponent();
        }
    }
}
