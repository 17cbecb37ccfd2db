/*
 * Usage analytics the program reports at start: that it ran, the state of the Microsoft Store on
 * this machine, and the backup-and-restore settings. Reporting never stops the program.
 */
namespace ZALDERIX.Telemetry
{
    public interface ITelemetry
    {
        /// <summary>Reports that the program started on this machine, with its version.</summary>
        void AnalyticsTouch();

        /// <summary>Reports whether the Microsoft Store is present and usable on this machine.</summary>
        void AnalyticsMicrosoftStoreInfo();

        /// <summary>Reports whether automatic backups and the restore prompt are turned on.</summary>
        void AnalyticsBackupAndRestoreInfo();
    }
}
