/*
 * Records the start time and the entry assembly version once per process. It derives first-run and
 * updated flags by comparing that version with the last known version from the installation
 * record.
 */
using System;
using System.Reflection;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX
{
    public static class VersionInfo
    {
        /// <summary>
        /// The time that the current instance of ZALDERIX started.
        /// </summary>
        public static DateTimeOffset StartTime { get; } = DateTimeOffset.Now;

        public static Version? CurrentVersion { get; } = Assembly.GetEntryAssembly()?.GetName().Version;
        public static Version? PreviousVersion { get; private set; }

        /// <summary>
        /// Gets whether this is the first time that the current version of ZALDERIX has been run.
        /// </summary>
        public static bool FirstRun => PreviousVersion is null;

        /// <summary>
        /// Gets whether the application version is different than the most recently recorded version.
        /// </summary>
        public static bool Updated => PreviousVersion is not null && CurrentVersion > PreviousVersion;

        public static void UpdateVersionInformation(Installation installation)
        {
            if (installation == null) throw new ArgumentNullException(nameof(installation));

            // Only a call made while PreviousVersion is still null takes effect, so a recorded
            // value is never overwritten. For example, previous 1.2.0 and current 1.3.0 give
            // FirstRun false and Updated true.
            if (PreviousVersion is null)
            {
                PreviousVersion = installation.LastKnownVersion;
            }
        }
    }
}
