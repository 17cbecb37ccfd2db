/*
 * Resolves the MsixMigrator from the service provider and awaits its migration attempt with the
 * given test flag. A ProxyException is swallowed so the program continues, while any other
 * exception reaches the caller. It also reads, for the program's single-instance check, the
 * process that a legacy installation left for this package to wait for.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using CommandLine;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.WinRTProxy;

namespace ZALDERIX.UpdaterImpl.MsixMigration
{
    internal static class InstallationMigrationHelper
    {
        public static async Task PerformInstallationMigration(IServiceProvider serviceProvider,
            bool squirrelTestMsixMigrator)
        {
            try
            {
                var msixMigrator = serviceProvider.GetRequiredService<MsixMigrator>();
                await msixMigrator.TryApplyMigrationToMsix(squirrelTestMsixMigrator);
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (ProxyException)
            {
            }
        }

        /// <summary>
        /// Reads and removes the process that a legacy installation asked this MSIX package to wait
        /// for. Null when there is none, or when this program is not running from a package.
        /// </summary>
        public static WaitForProcessExit? ReadWaitForProcessExit(IServiceProvider serviceProvider)
        {
            try
            {
                var stateManager = serviceProvider.GetRequiredService<MsixMigrationStateManager>();
                return stateManager.ReadAndDestroyForCurrentlyExecutingPackage().GetAwaiter().GetResult().WaitForProcessExit;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
