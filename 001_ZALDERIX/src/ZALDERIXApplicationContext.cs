/*
 * When the main form closes, checks whether any clean-up activities can run and, if so, shows a
 * WPF progress window for them on a separate STA thread. It blocks until that thread ends. The
 * view model is built from a local-only data context, the backup/restore context and the updater.
 * Failures in the activities are logged, written to a file in the current directory and shown to
 * the user before the window's dispatcher stops. The base close handling runs last.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.Extensions.Logging;
using ZALDERIX.Data;
using ZALDERIX.Data.LocalBackupRestore;
using ZALDERIX.Services.Update;
using ZALDERIX.UX.CloseCleanUp.ViewModels;
using ZALDERIX.UX.CloseCleanUp.Views;
using ApplicationContext = System.Windows.Forms.ApplicationContext;

namespace ZALDERIX
{
    public sealed class ZALDERIXApplicationContext : ApplicationContext
    {
        private ILocalOnlyDataContextBuilder DataContextBuilder { get; }
        private BackupRestoreContext BackupRestoreContext { get; }
        private IUpdater Updater { get; }
        private Microsoft.Extensions.Logging.ILogger<ZALDERIXApplicationContext> Logger { get; }

        public ZALDERIXApplicationContext(Form mainForm, ILocalOnlyDataContextBuilder dataContextBuilder, BackupRestoreContext backupRestoreContext, IUpdater updater, Microsoft.Extensions.Logging.ILogger<ZALDERIXApplicationContext> logger)
            : base(mainForm)
        {
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            BackupRestoreContext = backupRestoreContext ?? throw new ArgumentNullException(nameof(backupRestoreContext));
            Updater = updater ?? throw new ArgumentNullException(nameof(updater));
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        protected override void OnMainFormClosed(object sender, EventArgs e)
        {
            // The using block spans the Join below, so the data context is disposed only once the
            // clean-up thread has ended.
            using (var dataContext = DataContextBuilder.GetLocalOnlyInstance())
            {
                var vm = new CloseCleanUpViewModel(dataContext.LocalContext.BackupRestore, BackupRestoreContext, Updater);
                if (vm.AnyCanRun())
                {
                    // A new thread hosts the WPF window and its own dispatcher loop, and it is set
                    // to STA below as WPF requires.
                    var uiThread = new Thread(() =>
                    {
                        var window = new CloseCleanUpWindow { DataContext = vm };
                        // Closing the window by any route stops the dispatcher, which makes
                        // Dispatcher.Run return and lets the thread end so Join can return.
                        window.Closed += (s, a) => window.Dispatcher.InvokeShutdown();
                        window.Show();

                        // Start the cleanup.
                        window.Dispatcher.InvokeAsync(async () =>
                        {
                            Func<Task> runActivities = async () =>
                            {
                                await vm.RunActivities();
                                window.ForceClose();
                            };

                            // The continuation runs only when the activities fault, and it runs on
                            // a pool thread rather than the window's thread. That is why the
                            // message boxes below go through window.Dispatcher.Invoke. On success,
                            // ForceClose has already closed the window.
                            await runActivities().ContinueWith(t =>
                            {
                                foreach (var ex in t.Exception.Flatten().InnerExceptions)
                                {
                                    Logger.LogError(ex, "Unhandled exception occurred while running closing activities.");
                                }

                                if (Debugger.IsAttached)
                                {
                                    Debugger.Break();
                                }

                                try
                                {
                                    // The UTC tick count keeps names distinct in practice.
                                    // FileMode.CreateNew throws if the file already exists, which
                                    // leads to the second message instead.
                                    var filename = string.Format("ClosingActivityException_{0}.log", DateTime.UtcNow.Ticks);

                                    using (var stream = new FileStream(filename, FileMode.CreateNew))
                                    using (var writer = new StreamWriter(stream, Encoding.UTF8))
                                    {
                                        writer.WriteLine(t.Exception.ToString());
                                    }

                                    Logger.LogInformation("Exceptions logged to file {filename}", filename);

                                    window.Dispatcher.Invoke(() => System.Windows.MessageBox.Show(
                                        window,
                                        "An exception occurred while performing closing activities. A log file has been created at:\n\n" +
                                        Path.Combine(Environment.CurrentDirectory, filename) + ".\n\nPlease contact the software developer.",
                                        null, MessageBoxButton.OK, MessageBoxImage.Error));
                                }
                                catch (Exception ex)
                                {
                                    Logger.LogError(ex, "Could not write previous exception to log file.");
                                    window.Dispatcher.Invoke(() => System.Windows.MessageBox.Show(
                                        window,
                                        "An exception occurred while performing closing activities. A log file describing the problem could not be created." +
                                        "\n\nPlease contact the software developer.",
                                        null, MessageBoxButton.OK, MessageBoxImage.Error));
                                }

                                // After a fault ForceClose was never reached, so the window is
                                // still open and the dispatcher must be stopped here to let the
                                // thread end.
                                window.Dispatcher.InvokeShutdown();
                            }, TaskContinuationOptions.OnlyOnFaulted);
                        });

                        // This will block this thread until the window closes.
                        Dispatcher.Run();
                    });

                    uiThread.SetApartmentState(ApartmentState.STA);
                    uiThread.Start();

                    // We'll wait for the UI thread to be complete before returning from this method.
                    // This forces the form to close before the main thread exits.
                    uiThread.Join();
                }
            }

            // Runs after the clean-up thread has joined, so any clean-up window is gone before the
            // application's exit handling.
            base.OnMainFormClosed(sender, e);
        }
    }
}
