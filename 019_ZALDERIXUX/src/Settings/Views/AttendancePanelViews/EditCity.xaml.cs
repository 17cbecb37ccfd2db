using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.Settings.Views.AttendancePanelViews
{
    /// <summary>
    /// Interaction logic for EditCity.xaml
    /// </summary>
    public partial class EditCity : UXWindow
    {
        public EditCity()
        {
            InitializeComponent();
        }
    }
}
