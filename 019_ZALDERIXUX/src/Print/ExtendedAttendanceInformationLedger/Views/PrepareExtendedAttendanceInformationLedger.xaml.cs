/*
 * Extended attendance information ledger preparation screen; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.ExtendedAttendanceInformationLedger.Views
{
    public partial class PrepareExtendedAttendanceInformationLedger : UserControl
    {
        public PrepareExtendedAttendanceInformationLedger()
            => InitializeComponent();
    }
}
