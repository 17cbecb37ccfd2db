/*
 * WPF user control code-behind whose content comes entirely from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.ExtendedAttendanceInformationLedger.Views
{
    /// <summary>
    /// Interaction logic for ExtendedAttendanceInformationLedger.xaml
    /// </summary>
    public partial class ExtendedAttendanceInformationLedger : UserControl
    {
        public ExtendedAttendanceInformationLedger()
        {
            // Loads the XAML layout; named element fields stay null until it runs.
            InitializeComponent();
        }
    }
}
