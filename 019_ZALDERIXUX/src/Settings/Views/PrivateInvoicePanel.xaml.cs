using System.Windows.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    /// <summary>
    /// Interaction logic for PrivateInvoicePanel.xaml
    /// </summary>
    public partial class PrivateInvoicePanel : UserControl
    {
        public PrivateInvoicePanel()
        {
            InitializeComponent();
        }
    }
}
