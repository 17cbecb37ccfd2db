/*
 * WPF user-control code-behind with no logic of its own; construction just builds the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.TimeAttendance.Views
{
    public partial class HearingHours : UserControl
    {
        public HearingHours()
        {
            InitializeComponent();
        }
    }
}
