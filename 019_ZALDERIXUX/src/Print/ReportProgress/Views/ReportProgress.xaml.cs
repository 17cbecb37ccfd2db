/*
 * Code-behind for a WPF user control whose constructor only loads its compiled XAML markup.
 */
using System.Windows.Controls;
using ProgressBar = System.Windows.Controls.ProgressBar;

namespace ZALDERIX.UX.Print.ReportProgress.Views;

/// <summary>
/// Interaction logic for ReportProgress.xaml
/// </summary>
public partial class ReportProgress : UserControl
{
    public ReportProgress()
    {
        InitializeComponent();
    }
}
