/*
 * Checks a Velopack update feed, downloads newer releases and restarts the program through
 * Velopack. A check first reads a test file beside the feed and gives up quietly if that fails.
 * Otherwise it builds an UpdateManager for the current channel, asks for updates and downloads any
 * it finds. A completed download sets CanApplyReleases. Applying is a logged no-op; the switch
 * happens in RestartProcessNow.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using ZALDERIX.Services.Update;
using ZALDERIX.Services.Update.Channels;
using Velopack;

namespace ZALDERIX.UpdaterImpl
{
    internal sealed class VelopackUpdater : IUpdater, IRestartProcess
    {
        /// <summary>
        /// Set only after a download completes in CheckForUpdatesAndDownload; nothing here resets
        /// it.
        /// </summary>
        private bool _canApplyReleases = false;
        private const string ConnectionTestFile = "connecttest.txt";

        public bool CanApplyReleases => _canApplyReleases;

        private IHttpClientFactory HttpClientFactory { get; }
        private IUpdateChannelService UpdateChannelService { get; }
        private VelopackUpdaterOptions Options { get; }
        private ILogger<VelopackUpdater> Logger{ get; }
        private ILogger VelopackLogger { get; }

        public VelopackUpdater(IUpdateChannelService updateChannelService, ILogger<VelopackUpdater> logger,
            ILoggerFactory loggerFactory, IHttpClientFactory httpClientFactory, IOptions<VelopackUpdaterOptions> options)
        {
            UpdateChannelService = updateChannelService;
            Logger = logger;
            VelopackLogger = loggerFactory.CreateLogger(typeof(UpdateManager).FullName!);
            HttpClientFactory = httpClientFactory;
            Options = options.Value;
        }

        private async Task<UpdateManager> GetUpdateManager(CancellationToken ct = default)
        {
            // A fresh UpdateManager is built on each call, so the channel is looked up every time.
            // Downgrades to older releases are refused.
            var channel = await UpdateChannelService.GetUpdateChannel(ct).ConfigureAwait(false);

            Logger.LogInformation("Creating new Velopack UpdateManager with update channel '{channel}'.", channel);

            return new UpdateManager(
                urlOrPath: Options.UpdateUrl,
                options: new UpdateOptions
                {
                    AllowVersionDowngrade = false,
                    ExplicitChannel = channel
                });
        }

        private async Task FetchReleases(UpdateManager updateManager, UpdateInfo updateInfo, Action<int> progress)
        {
            Logger.LogInformation("Downloading releases...");

            await updateManager.DownloadUpdatesAsync(updateInfo, progress)
                .ConfigureAwait(false);
        }

        public async Task<bool> CheckForUpdatesAndDownload(Action<int>? progress = null)
        {
            progress?.Invoke(0);

            var connectionSucceeded = await TestInternetConnection()
                .ConfigureAwait(false);

            if (!connectionSucceeded)
            {
                // We can't connect to the Internet; do nothing.
                return false;
            }

            var updateManager = await GetUpdateManager()
                .ConfigureAwait(false);

            UpdateInfo? updateInfo = await updateManager.CheckForUpdatesAsync()
                .ConfigureAwait(false);

            if (updateInfo == null)
            {
                // No updates available; nothing to do.
                return false;
            }

            // Download progress p from 0 to 100 maps to (100 + p) / 2 with integer division, so 0
            // gives 50, 40 gives 70 and 100 gives 100. The earlier steps only ever report 0.
            await FetchReleases(updateManager, updateInfo, p => progress?.Invoke((100 + p) / 2))
                .ConfigureAwait(false);

            Logger.LogInformation("Releases have been downloaded and are ready to apply.");
            _canApplyReleases = true;
            return true;
        }

        public Task ApplyReleases(Action<int>? progress = null)
        {
            Logger.LogInformation("ApplyReleases no-op.");
            return Task.CompletedTask;
        }

        private async Task<bool> TestInternetConnection()
        {
            // The test file resolves relative to the update URL. A base path ending in /feed/
            // gives /feed/connecttest.txt, while /feed without the slash gives /connecttest.txt.
            var url = new Uri(new Uri(Options.UpdateUrl), ConnectionTestFile);

            try
            {
                var httpClient = HttpClientFactory.CreateClient()!;
                var testContent = await httpClient.GetStringAsync(url.ToString())
                    .ConfigureAwait(false);

                // Content must match the expected text exactly under ordinal comparison. Anything
                // else, such as an HTML page, counts as no connection, and at most 1024 characters
                // of it are logged.
                if (!testContent.Equals("Elbera Internet Connection Test", StringComparison.Ordinal))
                {
                    Logger.LogInformation("Connection test file has unexpected content (first 1024 characters):\n'{0}'",
                        testContent.Substring(0, Math.Min(1024, testContent.Length)));
                    return false;
                }

                Logger.LogInformation("Internet connection test successful.");
                return true;
            }
            catch (Exception ex)
            {
                // Any fetch failure, including network and HTTP status errors, is logged and
                // treated as offline rather than thrown.
                Logger.LogError(ex, "Could not fetch connection test file.");
                return false;
            }
        }

        /// <summary>
        /// Serves callers that pass no exit code and exits with code 0.
        /// </summary>
        public void RestartProcessNow() => RestartProcessNow(0);

        public void RestartProcessNow(int exitCode = 0)
        {
            // Hands the pending update to Velopack's UpdateExe.Apply, which waits for this process
            // to exit, then ends this process with the given exit code.
            UpdateExe.Apply(
                null,
                null,
                false,
                (uint)Environment.ProcessId,
                true,
                null
            );

            Environment.Exit(exitCode);
        }
    }
}
