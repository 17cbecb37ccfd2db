/*
 * WPF user control; construction only loads its XAML, adding no behavior here.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    public partial class FederalDistrictInformationPanel : UserControl
    {
        public FederalDistrictInformationPanel()
        {
            InitializeComponent();
        }
    }
}
