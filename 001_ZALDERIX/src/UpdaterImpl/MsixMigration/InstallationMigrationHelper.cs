/*
 * Resolves the MsixMigrator from the service provider and awaits its migration attempt with the
 * given test flag. A ProxyException is swallowed so the program continues, while any other
 * exception reaches the caller.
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
    }
}
