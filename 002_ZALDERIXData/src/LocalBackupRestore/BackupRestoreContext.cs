/*
 * Declares the backup and restore operations and builds default backup file names from the current
 * local time.
 */
using System.IO.Compression;
using System.Threading.Tasks;
using ZALDERIX.Data.LocalBackupRestore.Models;
using ZALDERIX.Data.LocalBackupRestore.Readers;

namespace ZALDERIX.Data.LocalBackupRestore
{
	public abstract class BackupRestoreContext
	{
		public static string DefaultFilename { get { return GetFilename(System.DateTime.Now); } }

		public static string GetFilename(System.DateTime dateTime)
		{
			// The format gives the date as year-month-day, then a literal '-t', then hours,
			// minutes and seconds with no separators.
			return string.Format("ElberaBackup_{0:yyyy'-'MM'-'dd'-t'HHmmss}.stbackup", dateTime);
		}

		public abstract Task Create(string filePath);
		public abstract Task<BackupInfo> Restore(string filePath);

		protected abstract BackupMetadata GetMetadata(ZipArchive archive);
		protected abstract BackupReader GetReader(ZipArchive archive, BackupMetadata metadata, Context databaseContext);
	}
}
