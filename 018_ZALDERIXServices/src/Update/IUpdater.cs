using System;
using System.Threading.Tasks;

namespace ZALDERIX.Services.Update
{
    /// <summary>
    /// Abstractions away concrete implementations
    /// for updating the application.
    /// </summary>
    public interface IUpdater
    {
        /// <summary>
        /// Gets a value indicating whether downloaded updates
        /// can be applied to the application deployment.
        /// </summary>
        bool CanApplyReleases { get; }

        /// <summary>
        /// Checks for any updates and schedules them for download, returning
        /// a value indicating whether new releases are available.
        /// </summary>
        /// <param name="progress">
        /// Optional progress monitor for the operation.
        /// </param>
        Task<bool> CheckForUpdatesAndDownload(Action<int> progress = null);

        /// <summary>
        /// Applies any downloaded updates to the local deployment.
        /// </summary>
        /// <param name="progress">
        /// Optional progress monitor for the operation.
        /// </param>
        Task ApplyReleases(Action<int> progress = null);

        /// <summary>
        /// Restart the deployment.
        /// </summary>
        void RestartProcessNow();
    }
}
