/*
 * Code-behind for a WPF user control with no members beyond a constructor that loads its compiled
 * XAML markup through InitializeComponent.
 */
using System.Windows.Controls;
using FontStyles = System.Windows.FontStyles;
using GridLength = System.Windows.GridLength;
using PrintDialog = System.Windows.Controls.PrintDialog;

namespace ZALDERIX.UX.Print.ReportViewer.Views;

/// <summary>
/// Interaction logic for ReportViewer.xaml
/// </summary>
public partial class ReportViewer : UserControl
{
    public ReportViewer()
    {
        InitializeComponent();
    }
}
