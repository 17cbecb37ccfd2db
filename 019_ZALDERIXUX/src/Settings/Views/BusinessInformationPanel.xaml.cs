/*
 * WPF user control whose content is defined in its XAML markup.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    public partial class BusinessInformationPanel : UserControl
    {
        public BusinessInformationPanel()
        {
            InitializeComponent();
        }
    }
}
