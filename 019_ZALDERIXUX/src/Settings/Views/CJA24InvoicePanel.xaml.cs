using System.Windows.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    /// <summary>
    /// Interaction logic for CJA24InvoicePanel.xaml
    /// </summary>
    public partial class CJA24InvoicePanel : UserControl
    {
        public CJA24InvoicePanel()
        {
            InitializeComponent();
        }
    }
}
