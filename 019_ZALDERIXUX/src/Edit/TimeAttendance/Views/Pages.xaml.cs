/*
 * WPF user-control code-behind; all appearance and behaviour come from the paired XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.TimeAttendance.Views
{
    public partial class Pages : UserControl
    {
        public Pages()
        {
            InitializeComponent();
        }
    }
}
