using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.Clients.Views
{
    /// <summary>
    /// Interaction logic for ContactInformation.xaml
    /// </summary>
    public partial class ContactInformation : UserControl
    {
        public ContactInformation()
        {
            InitializeComponent();
        }
    }
}
