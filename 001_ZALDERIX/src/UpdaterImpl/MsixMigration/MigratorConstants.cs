/*
 * Holds the fixed application identifier used as the migration target.
 */
namespace ZALDERIX.UpdaterImpl.MsixMigration
{
    internal static class MigratorConstants
    {
        public static readonly string TargetAppId = "App6ca945b7519d4847a4040606c50fcda5";
    }
}
