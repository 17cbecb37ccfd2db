/*
 * Backs the crash dialog. The constructor builds a CrashReport from the exception, version, start
 * time and a machine id read from local data. The Close and Restart commands both call
 * TrySendReport before ending or restarting the process. The report is posted as JSON only while
 * ShouldSendReport is true, which is the initial value.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reactive.Linq;

using System.Reactive;
using ReactiveUI;

using ZALDERIX.Data;
using ZALDERIX.Services.Update;

namespace ZALDERIX.UX.CrashReport.ViewModels;

public class CrashReportViewModel : UXViewModel
{
    private const string ReportAddressVariable = "STENAURA_CRASH_REPORT_URL";

    /// <summary>The crash report server's address: the STENAURA_CRASH_REPORT_URL environment variable, or else the maker's.</summary>
    private static string ReportAddress =>
        Environment.GetEnvironmentVariable(ReportAddressVariable) is { Length: > 0 } address
            ? address
            : "https://www.crashreports.example/api/v1/telemetry/submitcrashreport";

    public ReactiveCommand<Unit, Unit> OpenEmailCommand { get; }
    public ReactiveCommand<Unit, Unit> CopyCommand { get; }
    public ReactiveCommand<Unit, Unit> CloseCommand { get; }
    public ReactiveCommand<Unit, Unit> RestartCommand { get; }

    private string _comment;
    public string Comment { get => _comment; set => this.RaiseAndSetIfChanged(ref _comment, value); }

    private bool _shouldSendReport;
    public bool ShouldSendReport { get => _shouldSendReport; set => this.RaiseAndSetIfChanged(ref _shouldSendReport, value); }

    private CrashReport CrashReport { get; }
    public string CrashReportDetails => this.CrashReport.ToString();
    private HttpClient HttpClient { get; }
    private ILocalOnlyDataContextBuilder DataContextBuilder { get; }

    public CrashReportViewModel(Exception exception, Version currentVersion, DateTimeOffset startTime, IRestartProcess restartProcess, HttpClient httpClient, ILocalOnlyDataContextBuilder dataContextBuilder)
        : base(null)
    {
        if (exception == null)
            throw new ArgumentNullException(nameof(exception));

        if (currentVersion == null)
            throw new ArgumentNullException(nameof(currentVersion));

        if (restartProcess == null)
            throw new ArgumentNullException(nameof(restartProcess));

        HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));

        // The machine id comes from the local installation record; the local context is disposed
        // as soon as it has been read.
        Guid? id;
        try
        {
            using ILocalOnlyDataContext context = DataContextBuilder.GetLocalOnlyInstance();
            id = context.LocalContext.Installation.Read().MachineTelemetryId;
        }
        catch (Exception)
        {   // If loading the machine ID fails, just leave blank to allow the crash report to submit
            id = Guid.Empty;
        }
        // If reading the id failed, the report carries Guid.Empty.
        CrashReport = new CrashReport(startTime, currentVersion, exception, id.Value);

        OpenEmailCommand = ReactiveCommand.Create(
            () =>
            {
                UXViewModel.LaunchSupportEmail();
            }
        );

        // The report is sent before Environment.Exit because nothing runs after the exit call; the
        // process ends with exit code 1.
        CloseCommand = ReactiveCommand.Create(
            () =>
            {
                TrySendReport();
                Environment.Exit(1);
            }
        );

        // As with closing, the send has to finish before RestartProcessNow is called, and 1 is
        // passed to it.
        RestartCommand = ReactiveCommand.Create(
            () =>
            {
                TrySendReport();
                restartProcess.RestartProcessNow(1);
            }
        );

        // Sending is enabled by default, so the user has to opt out.
        ShouldSendReport = true;
    }

    /// <summary>
    /// Runs synchronously and swallows every exception from the post, so a failing send never stops
    /// the close or restart paths that follow it.
    /// </summary>
    public void TrySendReport()
    {
        if (ShouldSendReport)
        {
            // The comment is copied at send time, so the latest text the user entered goes into
            // the JSON body.
            CrashReport.Comment = Comment;

            try
            {   // Wait a bit for the request to be sent before killing the app, but don't wait too terribly long that we get hung up
                // GetResult blocks the calling thread until the response arrives or the request
                // throws.
                HttpClient.PostAsync(ReportAddress, JsonContent.Create(CrashReport)).GetAwaiter().GetResult();
            }
            catch (Exception)
            {   // Prevent app crash from crashing a 2nd time due to telemetry failure
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
            }
        }
    }
}
