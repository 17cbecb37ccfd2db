/*
 * Shows a single crash-report window for unhandled exceptions routed to it as an observer. All
 * state is static. The constructor records the version and start time, and SetServiceProvider
 * supplies the services the report needs. IsCrashed keeps every exception after the first from
 * opening another window.
 */
using ReactiveUI;
using System;
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Concurrency;
using ZALDERIX.UX.CrashReport.Views;
using System.Reactive.Linq;
using ZALDERIX.UX.CrashReport.ViewModels;
using ZALDERIX.Services.Update;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;

namespace ZALDERIX.UX
{
    public sealed class GlobalExceptionHandler : IObserver<Exception>
    {
        private static Version ProgramVersion { get; set; }
        private static DateTimeOffset StartTime { get; set; }
        private static IServiceProvider Services { get; set; }
        private static bool IsCrashed { get; set; }

        public GlobalExceptionHandler(Version programVersion, DateTimeOffset startTime)
        {
            ProgramVersion = programVersion;
            StartTime = startTime;
        }

        public static void SetServiceProvider(IServiceProvider serviceProvider)
        {
            Services = serviceProvider;
        }

        public void OnCompleted()
        {
            if (Debugger.IsAttached) Debugger.Break();
            // Completion of the exception stream is turned into an exception thrown on the UI
            // scheduler.
            ReactiveUI.RxApp.MainThreadScheduler.Schedule(() => throw new InvalidOperationException());
        }
        public void OnError(Exception error)
        {
            ShowCrashReport(error);
        }
        public void OnNext(Exception value)
        {
            ShowCrashReport(value);
        }
        public static void ShowCrashReport(Exception exception)
        {
            if (IsCrashed) return;
            if (Debugger.IsAttached) Debugger.Break();
            // This is set before the provider check, so with no provider nothing is shown and
            // later calls also return early.
            IsCrashed = true;
            if (Services is null) return;

            // Topmost together with ShowDialog keeps the report modal and in front until the user
            // dismisses it. GetRequiredService throws if any dependency is unregistered.
            var crashWindow = new CrashReport.Views.CrashReport { Topmost = true };
            var crashVM = new CrashReportViewModel(exception, ProgramVersion, StartTime,
                restartProcess: Services.GetRequiredService<IRestartProcess>(),
                httpClient: Services.GetRequiredService<HttpClient>(),
                dataContextBuilder: Services.GetRequiredService<ZALDERIX.Data.ILocalOnlyDataContextBuilder>()
                );
            crashWindow.DataContext = crashVM;
            crashWindow.ShowDialog();
        }
    }
}
