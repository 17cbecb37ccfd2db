/*
 * Meets the updater contract without ever finding or applying releases. Both operations log,
 * report 100 percent progress at once and complete synchronously, and the check always returns
 * false. CanApplyReleases is always false, and restarting is passed to the injected
 * IRestartProcess.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using ZALDERIX.Services.Update;

namespace ZALDERIX.UpdaterImpl
{
    internal sealed class NullUpdater : IUpdater
    {
        private readonly ILogger<NullUpdater> _logger;
        private readonly IRestartProcess _restartProcess;

        public NullUpdater(ILogger<NullUpdater> logger, IRestartProcess restartProcess)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _restartProcess = restartProcess ?? throw new ArgumentNullException(nameof(restartProcess));
        }

        public bool CanApplyReleases => false;

        public Task ApplyReleases(Action<int>? progress = null)
        {
            _logger.LogInformation("ApplyReleases no-op");
            // Progress is reported even though nothing ran, so a caller's progress display reaches
            // completion.
            progress?.Invoke(100);
            return Task.CompletedTask;
        }

        public Task<bool> CheckForUpdatesAndDownload(Action<int>? progress = null)
        {
            _logger.LogInformation("CheckForUpdatesAndDownload no-op");
            progress?.Invoke(100);
            return Task.FromResult(false);
        }

        public void RestartProcessNow()
        {
            _restartProcess.RestartProcessNow();
        }
    }
}
