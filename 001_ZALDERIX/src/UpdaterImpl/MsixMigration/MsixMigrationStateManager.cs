using System;
using System.IO;
using System.Text.Json;
using System.Diagnostics;
using ZALDERIX.WinRTProxy;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;

namespace ZALDERIX.UpdaterImpl.MsixMigration
{
    /// <summary>
    /// An <see langword="internal"/> <see langword="sealed"/> class that reads and writes state to an MSIX migration state file.
    /// </summary>
    internal sealed class MsixMigrationStateManager
    {
        private readonly WinRTProxyManager _proxyManager;
        private readonly ILogger _logger;

        /// <summary>
        /// Creates a new instance of the <see cref="MsixMigrationStateManager"/> class.
        /// </summary>
        /// <param name="proxyManager">The <see cref="WinRTProxyManager"/> to use when determining the MSIX virtualized data storage folder.</param>
        /// <param name="logger">The <see cref="ILogger"/> to log state management events to.</param>
        public MsixMigrationStateManager(WinRTProxyManager proxyManager, ILogger<MsixMigrationStateManager> logger)
        {
            _proxyManager = proxyManager;
            _logger = logger;
        }

        /// <summary>
        /// Reads and deletes state for the package identified by the package family name of the currently-executing package.
        /// </summary>
        /// <returns>An empty <see cref="MsixMigrationState"/> object if no state is found; otherwise, an object containing retrieved state.</returns>
        /// <exception cref="Exception">Thrown if the package info or the state file cannot be read.</exception>
        public async Task<MsixMigrationState> ReadAndDestroyForCurrentlyExecutingPackage()
        {
            using var ctx = _proxyManager.CreateContext();
            
            // Determine currently-executing package
            var getCurrentPackageInfoResult = await ctx.Instance.GetCurrentPackageInfo().ConfigureAwait(false);
            if (getCurrentPackageInfoResult is not null && getCurrentPackageInfoResult.Exception is not null)
            {
                throw new Exception("Unable to read package info for currently executing package.", getCurrentPackageInfoResult.Exception.ToException());
            }

            var stateFilePath = GetVirtualizedLocalAppDataPath(getCurrentPackageInfoResult!.Package.PackageId.FamilyName);
            _logger.LogDebug("MsixMigrationState file path is '{path}'.", stateFilePath);

            // Read state from file
            MsixMigrationState migrationState;
            try
            {
                using var msixMigrationStateFile = new FileStream(stateFilePath, FileMode.Open, FileAccess.Read);
                migrationState = JsonSerializer.Deserialize<MsixMigrationState>(msixMigrationStateFile)!;
            }
            catch (FileNotFoundException)
            {
                _logger.LogDebug("MsixMigrationState file does not exist.");
                return new MsixMigrationState();
            }
            catch (Exception ex)
            {
                _logger.LogCritical(ex, "Exception when fetching MsixMigrationState.");
                throw;
            }
            
            // Delete state file
            try
            {
                File.Delete(stateFilePath);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Could not delete MsixMigrationState file.");
            }

            // Return state
            return migrationState;
        }
        
        /// <summary>
        /// Writes wait-for-process data to the file for the package identified by the package family name of the currently-executing package.
        /// </summary>
        /// <param name="packageFamilyName">The package family name of the package containing the file to which wait-for-process data are to be written.</param>
        /// <exception cref="Exception">Thrown when the application is unable to write wait-for-process info for the current process.</exception>
        public void WriteWaitForProcessExit(string packageFamilyName)
        {
            var currentProcess = Process.GetCurrentProcess();

            // Create state with wait-for-process-exit key
            var migrationStateData = new MsixMigrationState { WaitForProcessExit = new WaitForProcessExit
            {
                 ProcessId = currentProcess.Id,
                 ProcessModuleFileName = currentProcess.MainModule!.FileName,
                 ProcessStartTime = currentProcess.StartTime
            } };

            var serializedData = JsonSerializer.SerializeToUtf8Bytes(migrationStateData);

            // Write state to file
            using var fs = new FileStream(GetVirtualizedLocalAppDataPath(packageFamilyName), FileMode.Create, FileAccess.Write);
            fs.Write(serializedData, 0, serializedData.Length);
            fs.Flush();
        }

        private string GetVirtualizedLocalAppDataPath(string packageFamilyName)
        {
            // Determine the path of the state file in the virtual filesystem of the MSIX app
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), 
                "Packages",
                packageFamilyName,
                "LocalCache",
                "MsixMigrationState_4rghny2gf0t4bebzkmht6fwyt4.json");
        }
    }
}
