/*
 * Hosts DownloadUpdateViewModel in a dialog: binds its callbacks to message boxes and a forced
 * close, then starts UpdateCommand once the window has loaded. OnClosing cancels every close
 * unless ForceClose set the flag first, so the view model's close request is the path that closes
 * it. Loaded also clears the system-menu bit from the window style. Each callback goes through
 * Dispatcher.Invoke, so it can be called from the command's async continuation and still reach the
 * UI thread.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using ZALDERIX.UX.BackupRestore.Views;
using ZALDERIX.UX.Controls;
using ZALDERIX.UX.RestoreSession.ViewModels;

namespace ZALDERIX.UX.RestoreSession.Views;

/// <summary>
/// Interaction logic for DownloadUpdateWindow.xaml
/// </summary>
public partial class DownloadUpdateWindow : Window
{
    /// <summary>
    /// GWL_STYLE selects the window style value and WS_SYSMENU is its system-menu bit, used with
    /// the two user32 imports below.
    /// </summary>
    private const int GWL_STYLE = -16, WS_SYSMENU = 0x80000;
    [DllImport("user32.dll", SetLastError = true)]
    private static extern int GetWindowLong(IntPtr hwnd, int nIndex);

    [DllImport("user32.dll")]
    private static extern int SetWindowLong(IntPtr hwnd, int nIndex,
        int dwNewLong);

    public DownloadUpdateWindow()
    {
        InitializeComponent();

        this.AttachViewModel<DownloadUpdateViewModel>(vm =>
            {
                vm.Initialize(
                    errorDownloadingQueryRetryCallback:
                    ErrorDownloading,
                    errorApplyingCallback:
                    ErrorApplying,
                    noUpdatesAvailableCallback:
                    NoUpdatesAvailable,
                    requestCloseCallback:
                    () => Dispatcher.Invoke(() => ForceClose()));
            }
        );

        Loaded += async (s, a) =>
        {
            // The native handle is read in Loaded because it exists only once the window has been
            // created.
            var hWnd = new WindowInteropHelper(this).Handle;
            var style = GetWindowLong(hWnd, GWL_STYLE);
            // Clears just that one bit and writes the rest of the style back unchanged.
            style &= ~WS_SYSMENU;
            SetWindowLong(hWnd, GWL_STYLE, style);

            // If DataContext is not this view model type, no update is started.
            if (DataContext is DownloadUpdateViewModel dm) await dm.UpdateCommand.Execute();
        };
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);

        // Without this flag, any close request, including one from the user, is cancelled.
        if (!_forceClose) e.Cancel = true;
    }

    private bool _forceClose;

    /// <summary>
    /// Sets the flag before Close so OnClosing lets this close through.
    /// </summary>
    public void ForceClose()
    {
        _forceClose = true;
        Close();
    }

    private void Message(string message, MessageBoxImage image) => Dispatcher.Invoke(()
        => MessageBox.Show(this, message, Title, MessageBoxButton.OK, image));

    /// <summary>
    /// Returns true only for Yes; choosing No makes the view model stop retrying and end the
    /// download with null.
    /// </summary>
    private bool ErrorDownloading() => Dispatcher.Invoke(()
        => MessageBox.Show(
                this,
            "Could not connect to the update server. Make sure your computer is connected to the internet. If you are on a network that requires you to log in with your web browser before you can access websites, log in and then try again.\n\nWould you like to try again?",
            Title,
            MessageBoxButton.YesNo,
            MessageBoxImage.Error)
            == MessageBoxResult.Yes);

    private void ErrorApplying() => Message(
            "A problem occurred when applying updates. Your installation may be damaged.\n\nIf Stenaura fails to start or you continue to receive this message, try reinstalling the app or contact support.",
            MessageBoxImage.Error);

    private void NoUpdatesAvailable() => Message(
        "There are no updates available.", MessageBoxImage.None);
}
