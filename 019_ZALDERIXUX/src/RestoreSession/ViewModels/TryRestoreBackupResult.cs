/*
 * Restore attempt outcomes; CheckForUpdate is a third result beside Ok and Fail.
 */
namespace ZALDERIX.UX.RestoreSession.ViewModels
{
    public enum TryRestoreBackupResult { Ok, Fail, CheckForUpdate }
}
