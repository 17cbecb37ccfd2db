using System.Windows.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    /// <summary>
    /// Interaction logic for AO44InvoicePanel.xaml
    /// </summary>
    public partial class AO44InvoicePanel : UserControl
    {
        public AO44InvoicePanel()
        {
            InitializeComponent();
        }
    }
}
