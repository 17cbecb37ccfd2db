using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.Print.ReportViewer.Views;

/// <summary>
/// Interaction logic for ReportViewerWindow.xaml
/// </summary>
public partial class ReportViewerWindow : UXWindow
{
    public ReportViewerWindow()
    {
        InitializeComponent();
    }
}
