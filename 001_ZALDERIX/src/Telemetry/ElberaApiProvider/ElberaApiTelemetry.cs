/*
 * Posts the start-up analytics as JSON to the maker's telemetry server. The server's address comes
 * from the STENAURA_TELEMETRY_URL environment variable (with or without a trailing /), or else
 * the maker's address for the environment. Each report is sent in the background; any failure,
 * including a missing or unreachable server, is logged and dropped, so it never stops the program.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using ZALDERIX.Data;
using ZALDERIX.WinRTProxy;

namespace ZALDERIX.Telemetry.ElberaApiProvider
{
    internal sealed class ElberaApiTelemetry : ITelemetry
    {
        private const string ServerAddressVariable = "STENAURA_TELEMETRY_URL";

        /// <summary>
        /// The Store product whose availability the Store report checks. The maker's product id is
        /// not part of this build: a placeholder in the Store's id format.
        /// </summary>
        private const string StoreProductId = "9N0000000000";

        private IHttpClientFactory HttpClientFactory { get; }
        private ILocalOnlyDataContextBuilder DataContextBuilder { get; }
        private WinRTProxyManager ProxyManager { get; }
        private ILogger<ElberaApiTelemetry> Logger { get; }

        private static string ServerAddress =>
            Environment.GetEnvironmentVariable(ServerAddressVariable) is { Length: > 0 } address
                ? address.TrimEnd('/') + "/"
                : EnvironmentInfo.EnvironmentIsProduction
                    ? "https://telemetry.vendor.example/api/v1/telemetry/"
                    : "https://telemetry.vendor.example/api/v1/telemetry-staging/";

        public ElberaApiTelemetry(IHttpClientFactory httpClientFactory, ILocalOnlyDataContextBuilder dataContextBuilder,
            WinRTProxyManager proxyManager, ILogger<ElberaApiTelemetry> logger)
        {
            HttpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            ProxyManager = proxyManager ?? throw new ArgumentNullException(nameof(proxyManager));
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public void AnalyticsTouch() => Send("touch", () => Task.FromResult<object>(new
        {
            Version = VersionInfo.CurrentVersion?.ToString(),
            PreviousVersion = VersionInfo.PreviousVersion?.ToString(),
            StartTime = VersionInfo.StartTime,
            OSVersion = Environment.OSVersion.VersionString,
            Staging = EnvironmentInfo.EnvironmentIsStaging
        }));

        public void AnalyticsMicrosoftStoreInfo() => Send("microsoftstoreinfo", async () =>
        {
            using var ctx = ProxyManager.CreateContext();
            var result = await ctx.Instance.GetMicrosoftStoreStatistics(StoreProductId).ConfigureAwait(false);
            return (object)new
            {
                result?.HasMicrosoftStore,
                result?.MicrosoftStoreVersion,
                result?.IsStorePackageDisabled,
                result?.IsStoreBlockedByPolicy,
                result?.AppInstallerManagerAutoUpdateSetting,
                result?.IsProductAllowedToInstall,
                result?.IsProductApplicable,
                result?.ExceptionOnStep,
                result?.ExceptionHResult
            };
        });

        public void AnalyticsBackupAndRestoreInfo() => Send("backupandrestoreinfo", () =>
        {
            using var ctx = DataContextBuilder.GetLocalOnlyInstance();
            var settings = ctx.LocalContext.BackupRestore.Read();
            return Task.FromResult<object>(new
            {
                EnableAutoSave = settings.EnableAutoSave.Value,
                EnableAutoRestorePrompt = settings.EnableAutoRestorePrompt.Value
            });
        });

        /// <summary>
        /// Gathers the report and posts it with the machine's telemetry id on a pool thread. Nothing
        /// is awaited by the caller and no exception leaves this method.
        /// </summary>
        private void Send(string eventName, Func<Task<object>> gatherData)
        {
            Task.Run(async () =>
            {
                try
                {
                    Guid machineId;
                    using (var ctx = DataContextBuilder.GetLocalOnlyInstance())
                    {
                        machineId = ctx.LocalContext.Installation.Read().MachineTelemetryId;
                    }

                    var data = await gatherData().ConfigureAwait(false);
                    var httpClient = HttpClientFactory.CreateClient();
                    using var response = await httpClient.PostAsync(
                        new Uri(new Uri(ServerAddress), eventName),
                        JsonContent.Create(new { MachineTelemetryId = machineId, Event = eventName, Data = data }))
                        .ConfigureAwait(false);
                    response.EnsureSuccessStatusCode();
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(ex, "Could not send telemetry event {eventName}.", eventName);
                }
            });
        }
    }
}
