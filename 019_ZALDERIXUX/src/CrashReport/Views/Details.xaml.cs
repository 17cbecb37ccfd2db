/*
 * Details dialog code-behind: copies its bound text to the clipboard or closes.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows;

namespace ZALDERIX.UX.CrashReport.Views;

public partial class Details
{
    public Details()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Expects a string DataContext; any other type fails the cast.
    /// </summary>
    void CopyClick(object sender, RoutedEventArgs e)
    {
        Clipboard.SetText((string)DataContext);
    }

    void CloseClick(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
