/*
 * Code-behind for a WPF user control whose layout comes entirely from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
namespace ZALDERIX.ReportGen.AttendanceLedger.Views
{
    /// <summary>
    /// Interaction logic for AttendanceLedger.xaml
    /// </summary>
    public partial class AttendanceLedger : UserControl
    {
        public AttendanceLedger()
        {
            // Creates the markup's visual tree, so any code added here that uses named elements
            // must follow it.
            InitializeComponent();
        }
    }
}
