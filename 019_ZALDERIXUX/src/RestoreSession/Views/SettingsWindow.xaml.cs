/*
 * Settings window code-behind that builds its XAML layout, then gives an attached view model a way
 * to close the window.
 */
using System.Windows;
using System.Windows.Controls;
using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.RestoreSession.Views
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : UXWindow
    {
        public SettingsWindow()
        {
            InitializeComponent();
            // Assigns this window's Close method to the view model's CloseView, so view model code
            // can close the window.
            this.AttachViewModel<ICloseView>(vm => vm.CloseView = Close);
        }
    }
}
