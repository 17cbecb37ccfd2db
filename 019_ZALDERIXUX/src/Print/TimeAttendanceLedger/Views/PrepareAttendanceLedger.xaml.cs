using System.Windows.Controls;
namespace ZALDERIX.UX.Print.TimeAttendanceLedger.Views;

/// <summary>
/// Interaction logic for PrepareAttendanceLedger.xaml
/// </summary>
public partial class PrepareAttendanceLedger : UserControl
{
    public PrepareAttendanceLedger()
    {
        InitializeComponent();
    }
}
