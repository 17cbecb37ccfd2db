/*
 * Hosts the clean-up activities in a window the user cannot dismiss. On load it clears the
 * system-menu style bit, which removes the title-bar close button, and it cancels every close
 * request until ForceClose is called. While a CloseCleanUpViewModel is attached, it watches
 * CurrentActivity and gives backup and update activities an error callback that shows a modal
 * message box owned by this window.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using ReactiveUI;
using ZALDERIX.UX.CloseCleanUp.ViewModels;

namespace ZALDERIX.UX.CloseCleanUp.Views;

public partial class CloseCleanUpWindow : Window
{
    private const int GWL_STYLE = -16;
    private const int WS_SYSMENU = 524288;

    private bool _forceClose;

    public CloseCleanUpWindow()
    {
        InitializeComponent();

        // The native handle exists only after the window is created, which is why the style change
        // waits for Loaded.
        Loaded += (s, e) =>
                  {
                      nint hwnd = new WindowInteropHelper(this).Handle;
                      int style = GetWindowLong(hwnd, GWL_STYLE);
                      // Only the WS_SYSMENU bit is cleared; every other style bit is kept.
                      SetWindowLong(hwnd, GWL_STYLE, style & ~WS_SYSMENU);
                  };

        // Shared by both callbacks so the detach handler can dispose the subscription made on
        // attach.
        IDisposable? currentActivitySubscription = null;

        this.AttachViewModel<CloseCleanUpViewModel>
        (
            onAttach: vm =>
                      {
                          currentActivitySubscription = vm.WhenAnyValue(vmx => vmx.CurrentActivity)
                                                          .Subscribe(HandleActivityChange);
                      },
            onDetach: vm =>
                      {
                          currentActivitySubscription?.Dispose();
                      }
        );
    }

    private void HandleActivityChange(ViewModels.Activity activity)
    {
        // Other activity types, including the default one, need no callback and are ignored.
        switch (activity)
        {
            case SaveBackupActivity saveBackupActivity:
                InitializeSaveBackupActivity(saveBackupActivity);
                break;
            case ApplyUpdatesActivity applyUpdatesActivity:
                InitializeApplyUpdatesActivity(applyUpdatesActivity);
                break;
        }
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern int GetWindowLong(nint hwnd, int nIndex);

    [DllImport("user32.dll")]
    private static extern int SetWindowLong(nint hwnd, int nIndex, int dwNewLong);

    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);

        // Every close attempt, including Close() from code, is cancelled until ForceClose sets the
        // flag.
        if (_forceClose is false)
        {
            e.Cancel = true;
        }
    }

    public void ForceClose()
    {
        _forceClose = true;
        Close();
    }

    private void Error(string message)
    {
        // Activities may call back from a thread-pool thread after ConfigureAwait(false), so the
        // box is shown through the dispatcher; Invoke blocks that thread until the box is
        // dismissed.
        Dispatcher.Invoke
        (
            () => MessageBox.Show
            (
                this,
                message,
                Title,
                MessageBoxButton.OK,
                MessageBoxImage.Error
            )
        );
    }

    private void InitializeSaveBackupActivity(SaveBackupActivity vm) =>
        vm.Initialize
        (
            () =>
                Error
                (
                    "Stenaura could not save a backup.  The folder you selected for automatic backups may have been moved or deleted.\n\nTo fix this, open Backup and Restore settings and select a different folder."
                )
        );

    private void InitializeApplyUpdatesActivity(ApplyUpdatesActivity vm) =>
        vm.Initialize
        (
            () =>
                Error
                (
                    "A problem occurred when applying updates. Your installation may be damaged.\n\nIf Stenaura fails to start or you continue to receive this message, try reinstalling the app or contact support."
                )
        );
}
