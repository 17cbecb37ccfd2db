/*
 * WPF user-control code-behind; InitializeComponent must run first, or named elements from the
 * XAML remain null.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.TimeAttendance.Views
{
    public partial class WorkingAttendance : UserControl
    {
        public WorkingAttendance()
        {
            InitializeComponent();
        }
    }
}
