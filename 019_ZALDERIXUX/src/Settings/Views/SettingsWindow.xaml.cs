using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : UXWindow
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }
    }
}
