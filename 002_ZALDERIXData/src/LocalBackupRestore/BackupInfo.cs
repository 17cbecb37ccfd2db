using ZALDERIX.Data.LocalBackupRestore.Models;

namespace ZALDERIX.Data.LocalBackupRestore
{
    /// <summary>What a restore read from the backup file's header; the metadata is null for a format 2 backup, which had none.</summary>
    public sealed class BackupInfo
    {
        public BackupMetadata Metadata { get; }

        public BackupInfo(BackupMetadata metadata)
        {
            Metadata = metadata;
        }
    }
}
