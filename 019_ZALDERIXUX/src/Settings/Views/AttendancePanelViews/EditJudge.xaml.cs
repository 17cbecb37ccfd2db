/*
 * Window code-behind with no logic beyond loading its XAML-defined layout into this UXWindow.
 */
using System.Windows;
using System.Windows.Controls;
using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.Settings.Views.AttendancePanelViews
{
    /// <summary>
    /// Interaction logic for EditJudge.xaml
    /// </summary>
    public partial class EditJudge : UXWindow
    {
        public EditJudge()
        {
            // Builds the window's content from markup; named elements are unset before it.
            InitializeComponent();
        }
    }
}
