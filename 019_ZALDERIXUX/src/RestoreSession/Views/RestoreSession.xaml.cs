/*
 * Window for restoring a session: it attaches RestoreSessionViewModel, gives it a file intent, a
 * message handler and two update-related callbacks, and opens a settings dialog whenever the view
 * model emits RequestOpenSettings. The subscription goes into a CompositeDisposable, which the
 * second delegate passed to AttachViewModel disposes. CheckForUpdates opens DownloadUpdateWindow
 * as a dialog for a view model that RestoreSessionViewModel provides.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using ZALDERIX.UX.BackupRestore.Views;
using ZALDERIX.UX.Controls;
using ZALDERIX.UX.Helpers;
using ZALDERIX.UX.RestoreSession.ViewModels;

namespace ZALDERIX.UX.RestoreSession.Views;

/// <summary>
/// Interaction logic for RestoreSession.xaml
/// </summary>
public partial class RestoreSession
{
    [SuppressMessage(
        "AsyncUsage.CSharp.Lambda.AsyncMethodAsEventHandler", "VSABCL001:VSABCL - Async method as event handler",
            Justification = "VSABCL - Async method as event handler")]
    public RestoreSession()
    {
        InitializeComponent();

        // A single container for this window instance, so one Dispose releases the settings
        // subscription.
        var disposables = new System.Reactive.Disposables.CompositeDisposable();

        this.AttachViewModel<RestoreSessionViewModel>(vm =>
                                                          {
                                                              vm.Initialize(
                                                                  fileIntent: new BackupRestoreFileIntentImpl(this),
                                                                  restoreMessageHandler: new RestoreMessageHandlerImpl(
                                                                      this,
                                                                      Title),
                                                                  errorVersionQueryCheckForUpdates:
                                                                  ErrorVersionQueryCheckForUpdates,
                                                                  checkForUpdates:
                                                                  CheckForUpdates);

                                                              // Each emission opens a new SettingsWindow with the
                                                              // emitted view model as its DataContext, shown
                                                              // through ShowDialog with this window.
                                                              vm.RequestOpenSettings.Subscribe(settingsVm =>
                                                              {
                                                                  new SettingsWindow { DataContext = settingsVm }.ShowDialog(this);
                                                              })
                                                              .DisposeWith(disposables);
                                                          },
                                                      _ => disposables.Dispose()
        );
    }

    /// <summary>
    /// Returns true only when the user picks Yes. Dispatcher.Invoke lets the view model call this
    /// from a thread other than the UI thread.
    /// </summary>
    private bool ErrorVersionQueryCheckForUpdates()
        => Dispatcher.Invoke(() => MessageBox.Show(
            this,
            "Stenaura cannot restore this file because it was created with a newer app version. Would you like to check for updates now?", 
            Title,
            MessageBoxButton.YesNo)
        == MessageBoxResult.Yes);

    /// <summary>
    /// Dispatcher.Invoke waits for the delegate to finish, so the caller stays blocked until the
    /// update dialog closes.
    /// </summary>
    private void CheckForUpdates(DownloadUpdateViewModel vm)
        => Dispatcher.Invoke(() => new DownloadUpdateWindow { DataContext = vm }.ShowDialog(this));
}
