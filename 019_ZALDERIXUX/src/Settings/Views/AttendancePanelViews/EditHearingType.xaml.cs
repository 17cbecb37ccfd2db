/*
 * Window code-behind whose constructor only builds this UXWindow from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.Settings.Views.AttendancePanelViews
{
    /// <summary>
    /// Interaction logic for EditHearingType.xaml
    /// </summary>
    public partial class EditHearingType : UXWindow
    {
        public EditHearingType()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
