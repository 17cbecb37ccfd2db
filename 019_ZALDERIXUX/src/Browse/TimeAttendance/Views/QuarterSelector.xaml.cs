using System.Windows.Controls;

namespace ZALDERIX.UX.Browse.TimeAttendance.Views;

/// <summary>
/// Interaction logic for QuarterSelector.xaml
/// </summary>
public partial class QuarterSelector : UserControl
{
    public QuarterSelector()
    {
        InitializeComponent();
    }
}
