/*
 * Leave report preparation screen; its constructor only loads the layout declared in XAML.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;
using ZALDERIX.UX.Print.LeaveReport.ViewModels;
namespace ZALDERIX.UX.Print.LeaveReport.Views;
public partial class PrepareLeaveReport : UserControl
{
    public PrepareLeaveReport()
    {
        this.InitializeComponent();
    }
}
