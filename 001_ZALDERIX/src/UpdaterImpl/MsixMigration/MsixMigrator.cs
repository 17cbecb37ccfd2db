/*
 * Decides whether an installed MSIX package should take over from the running process, and hands
 * over to it if so. TryApplyMigrationToMsix picks the test or production package family name,
 * stops on an OS older than MinOSVersion, then asks the WinRT proxy for the installed package's
 * version. When that version is at least VersionInfo.CurrentVersion, LaunchMsixAndExit first
 * writes a wait-for-process-exit state file through MsixMigrationStateManager into that package's
 * LocalCache. It then launches the package's app and ends this process; the launched package can
 * read and delete that file with ReadAndDestroyForCurrentlyExecutingPackage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZALDERIX.WinRTProxy;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.UpdaterImpl.MsixMigration
{
    internal sealed class MsixMigrator
    {
        private const string ProductionPackageFamilyName = "TrestatLLC.Stenaura_bttr31nb5f67w";
        private const string TestingPackageFamilyName = "TrestatLLC.StenauraTest_5fpfkcwppp75y";
        private const string MinOSVersion = "10.0.17134";
        private readonly ILogger<MsixMigrator> _logger;
        private readonly WinRTProxyManager _proxyManager;
        private readonly MsixMigrationStateManager _stateManager;

        public MsixMigrator(
            WinRTProxyManager proxyManager,
            MsixMigrationStateManager stateManager,
            ILogger<MsixMigrator> logger)
        {
            _proxyManager = proxyManager;
            _stateManager = stateManager;
            _logger = logger;
        }
        
        /// <summary>
        /// Returns normally in each case where no hand-over happens: old OS, no package, or an
        /// older package. A newer or equal package makes the process exit inside LaunchMsixAndExit,
        /// and proxy failures surface as exceptions.
        /// </summary>
        public async Task TryApplyMigrationToMsix(bool targetTestMsixPackage)
        {
            var targetPackageFamilyName = targetTestMsixPackage ? TestingPackageFamilyName : ProductionPackageFamilyName;

            // Check that the OS version is at least the min version required to proceed with migration.
            var minOSVersion = new Version(MinOSVersion);
            var currentOSVersion = Environment.OSVersion.Version;

            // Version compares component by component, so 10.0.17763 passes while 10.0.16299 stops
            // here, because build 16299 is below 17134.
            if (currentOSVersion < minOSVersion)
            {
                _logger.LogInformation("Minimum OS version not met. Expected at least {expected} but is actually {actual}.", minOSVersion, currentOSVersion);
                return;
            }
            
            var highestMsixVersion = await GetHighestMsixVersion(targetPackageFamilyName).ConfigureAwait(continueOnCapturedContext: false);
            if (highestMsixVersion is null)
            {
                _logger.LogInformation("MSIX version not present; skipping migration.");
                return;
            }

            // Equal versions also hand over, so an installed package of the same version wins over
            // the running copy; for example, package 2.1.0 with current 2.1.0 launches the
            // package.
            if (highestMsixVersion >= VersionInfo.CurrentVersion)
            {
                _logger.LogInformation("MSIX version is newer or equal; preparing to launch.");
                await LaunchMsixAndExit(targetPackageFamilyName).ConfigureAwait(continueOnCapturedContext: false);
            }
            else
            {
                _logger.LogInformation("MSIX version is older than running instance.");
            }
        }
        
        /// <summary>
        /// Returns the version of the first Main package the proxy reports for the family name, not
        /// a maximum over several; null means no such package is installed for the current user.
        /// </summary>
        private async Task<Version?> GetHighestMsixVersion(string targetPackageFamilyName)
        {
            using var ctx = _proxyManager.CreateContext();
            
            // Check for package in MSIX containing the targetPackageFamilyName value for this OS user
            var findPackagesResult = await ctx.Instance.FindPackagesForUserWithPackageTypes(
                userSecurityId: string.Empty, // empty string gets for current user
                packageFamilyName: targetPackageFamilyName,
                packageTypes: PackageTypes.Main).ConfigureAwait(false);

            // The proxy reports failures as a result object carrying an exception rather than by
            // throwing, so that exception is converted, logged and wrapped here.
            if (findPackagesResult is not null && findPackagesResult.Exception is not null)
            {
                _logger.LogCritical(findPackagesResult.Exception.ToException(), "Exception occurred when trying to enumerate FindPackagesForUserwithPackageTypes.");
                throw new Exception("Could not fetch MSIX package version.", findPackagesResult.Exception.ToException());
            }

            var stenauraPackage = findPackagesResult!.Packages.FirstOrDefault();

            if (stenauraPackage is null)
            {
                return null;
            }

            return stenauraPackage.PackageId.Version;
        }
        
        private async Task LaunchMsixAndExit(string packageFamilyName)
        {
            using var ctx = _proxyManager.CreateContext();

            // The state file is written before the launch so the started package can find it; a
            // write failure aborts before anything is launched.
            try
            {
                // Write migration state that tells the MSIX to wait for this process to exit
                _stateManager.WriteWaitForProcessExit(packageFamilyName);
            }
            catch (Exception ex)
            {
                _logger.LogCritical(ex, "Cannot write wait-for-process-id signal to file.");
                throw;
            }

            // Launch MSIX
            var appId = MigratorConstants.TargetAppId;
            // If the launch fails or is refused below, the state file written above stays in place
            // until a later ReadAndDestroyForCurrentlyExecutingPackage in that package removes it.
            var launchResult = await ctx.Instance.LaunchApp(packageFamilyName, appId).ConfigureAwait(false);

            if (launchResult is not null && launchResult.Exception is not null)
            {
                _logger.LogCritical(launchResult.Exception.ToException(), "Exception occurred when trying to launch app {appid} in package {pfn}.", appId, packageFamilyName);
                throw new Exception("Could not launch MSIX target app.", launchResult.Exception.ToException());
            }
            
            // Anything other than a positive launch report counts as failure and throws, so the
            // process exits only after a confirmed launch.
            if (launchResult!.Launched != true)
            {
                _logger.LogCritical("Unable to launch app {appid} in package {pfn}.", appId, packageFamilyName);
                throw new Exception("Could not launch MSIX target app.");
            }

            // Ends this process with code 0, letting the launched package proceed once it sees
            // this process gone; the awaiting caller never resumes.
            Environment.Exit(0);
        }
    }
}
