using System.Windows.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    /// <summary>
    /// Interaction logic for CertificationsPanel.xaml
    /// </summary>
    public partial class CertificationsPanel : UserControl
    {
        public CertificationsPanel()
        {
            InitializeComponent();
        }
    }
}
