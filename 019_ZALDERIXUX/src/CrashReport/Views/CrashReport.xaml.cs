/*
 * Code-behind for the crash report window, whose details action opens a Details dialog bound to
 * the report's details.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows;

namespace ZALDERIX.UX.CrashReport.Views;

public partial class CrashReport
{
    public CrashReport()
    {
        InitializeComponent();
    }

    void OpenDetails(object sender, RoutedEventArgs e)
    {
        var vm = (ZALDERIX.UX.CrashReport.ViewModels.CrashReportViewModel)DataContext;

        new Details { DataContext = vm.CrashReportDetails }
        .ShowDialog(this);
    }
}
