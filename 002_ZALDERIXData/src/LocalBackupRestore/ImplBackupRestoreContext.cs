/*
 * Creates and restores backup archives for the application's database. Create copies the live
 * database through the SQLite online backup into a temporary file, hands that file with the
 * identifiers to BackupWriter, then deletes it. Restore opens the archive under an exclusive
 * session lock, reads its metadata, picks a reader by format version and lets it replace the
 * database, then migrates. Both paths clear SQLite connection pools so no pooled handle keeps a
 * file open.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using ZALDERIX.Domain;
using ZALDERIX.Data.LocalBackupRestore.Models;
using ZALDERIX.Data.LocalBackupRestore.Readers;
using ZALDERIX.Data.PersistenceStores;

namespace ZALDERIX.Data.LocalBackupRestore
{
	public sealed class ImplBackupRestoreContext : BackupRestoreContext
	{
		public ImplBackupRestoreContext(Version programVersion, DataContextBuilder contextBuilder, ILogger<ImplBackupRestoreContext> logger)
		{
			ProgramVersion = programVersion ?? throw new ArgumentNullException(nameof(programVersion));
			ContextBuilder = contextBuilder ?? throw new ArgumentNullException(nameof(contextBuilder));
			Logger = logger ?? throw new ArgumentNullException(nameof(logger));

			// Both operations work on the file behind the roaming database, so a builder without a
			// filename is rejected up front.
			if (string.IsNullOrWhiteSpace(ContextBuilder.Options.DatabaseFilename))
				throw new ArgumentException("The provided context builder does not have a known DatabaseFilename for the roaming database, which is required for the create and restore functions to work properly.");
		}

		Version ProgramVersion { get; }
		DataContextBuilder ContextBuilder { get; }
		ILogger Logger { get; }

		public override async Task Create(string filePath)
		{
			if (string.IsNullOrWhiteSpace(filePath))
				throw new ArgumentException("The file path must not be null or contain whitespace.", nameof(filePath));

			Logger.LogInformation("Preparing to write backup file to {filePath}.", filePath);

			var tempBackupFilePath = Path.Combine(Path.GetTempPath(), TypedIds.CreateUntypedId("tempDatafile") + ".stdb");

			BackupWriter writer;
			using (var context = ContextBuilder.GetInstance())
			{
				// The identifiers are fetched or created while the context is open, because the
				// writer receives them after the context is disposed.
				var roamingDatabaseIdentifier = context.RoamingContext.RoamingStore.EnsureRoamingDatabaseIdentifier();
				var installationMachineIdentifier = context.LocalContext.LocalStore.EnsureInstallationMachineIdentifier();

				var csBuilder = new SqliteConnectionStringBuilder()
				{
					DataSource = tempBackupFilePath
				};
				using (var tempConnection = new SqliteConnection(csBuilder.ToString()))
				{
					var originConnection = (SqliteConnection)context.DbContext.Database.GetDbConnection();

					// open connection to enable sqlite query:
					originConnection.Open();
					tempConnection.Open();

					// Get page_size from original context and apply to backup file to ensure is
					// compatible with DB created on older MacOS versions (10.14.6, 10.15.4)
					long pageSize = (long)new SqliteCommand("PRAGMA page_size", originConnection).ExecuteScalar();
					Logger.LogInformation("Using PRAGMA page_size = {pageSize}", pageSize);
					new SqliteCommand($"PRAGMA page_size = {pageSize}", tempConnection).ExecuteNonQuery();

					// Copies the whole live database into the temporary file while both
					// connections are open.
					originConnection.BackupDatabase(tempConnection);

					originConnection.Close();

					Logger.LogInformation("Saved temporary datafile backup to {tempBackupFilePath}.", tempBackupFilePath);

					writer = new BackupWriter(ProgramVersion, tempBackupFilePath, roamingDatabaseIdentifier, installationMachineIdentifier);
				}
			}

			// The writer runs after the database context has been disposed; it needs only the
			// temporary file and the captured identifiers.
			await writer.Write(filePath).ConfigureAwait(continueOnCapturedContext: false);

			Logger.LogInformation("Wrote backup file to {filePath}.", filePath);

			SqliteConnection.ClearAllPools(); // pooled connections must not hold the temporary datafile
			// A failed deletion is only logged, so a backup that was written is still reported as
			// successful and the temporary file may remain.
			try
			{
				File.Delete(tempBackupFilePath);
				Logger.LogInformation("Deleted temporary datafile.");
			}
			catch (Exception e)
			{
				Logger.LogError(e, "Couldn't clean up temporary backup file.");
			}
		}

		public override async Task<BackupInfo> Restore(string filePath)
		{
			if (string.IsNullOrWhiteSpace(filePath))
				throw new ArgumentException("The file path must not be null or contain whitespace.", nameof(filePath));

			Logger.LogInformation("Restoring backup file from {filePath}.", filePath);

			BackupInfo info;
			// The exclusive session lock is held for the whole restore, including the final
			// migration.
			using (var exclusiveContext = ContextBuilder.GetExclusiveSessionLockInstance())
			{
				ZipArchive archive;
				try
				{
					archive = ZipFile.OpenRead(filePath);
				}
				catch (InvalidDataException e)
				{
					// A file that is not a valid zip is reported as FileCorruptException rather
					// than as the raw InvalidDataException.
					throw new FileCorruptException("Could not open the file for reading. See the inner exception for details.", e);
				}

				using (archive)
				{
					var metadata = GetMetadata(archive);
					info = new BackupInfo(metadata);
					var reader = GetReader(archive, metadata, exclusiveContext.DbContext);
					await reader.ReadAsync().ConfigureAwait(continueOnCapturedContext: false);
				}

				// Runs after the archive is closed, so migration works on the data the reader put
				// in place.
				exclusiveContext.EnsureMigrated();
			}

			Logger.LogInformation("Restored.");

			return info;
		}

		protected override BackupMetadata GetMetadata(ZipArchive archive)
		{
			var entry = archive.GetEntry("BackupMetadata.xml");
			// A missing metadata entry is not an error: the null result leads GetReader to treat
			// the archive as version 2.
			if (entry == null)
				return null;

			using (var stream = entry.Open())
			using (var reader = System.Xml.XmlReader.Create(stream))
			{
				var serializer = new XmlSerializer(typeof(BackupMetadata));
				try
				{
					return (BackupMetadata)serializer.Deserialize(reader);
				}
				catch (Exception e)
				{
					throw new FileCorruptException("Could not read the metadata header. See the inner exception for details.", e);
				}
			}
		}

		protected override BackupReader GetReader(ZipArchive archive, BackupMetadata metadata, Context databaseContext)
		{
			// Example: metadata with FormatVersion '5.0' gives major 5 and BackupReaderV5; null
			// metadata or an unparsable version string gives null and BackupReaderV2.
			var version = metadata?.FormatVersion;

			if (version == null)
				return new BackupReaderV2(archive, databaseContext); // version 2 didn't have the metadata file and only had a datafile.stdb and optionally a userconfig.dat entry.

			if (version == new Version(0, 0))
				return new BackupReaderV2(archive, databaseContext); // version 2 didn't write the version number in its metadata file, so it is written as zero.

			// Majors 4 and 5 share one reader; any other major, such as 1 or 6, reaches the
			// exception below.
			switch (version.Major)
			{
				case 2:
					return new BackupReaderV2(archive, databaseContext);
				case 3:
					return new BackupReaderV3(archive, databaseContext);
				case 4:
				case 5:
					return new BackupReaderV5(archive, databaseContext);
			}

			throw new VersionException("The backup file cannot be read because it was created with a newer application version. Format version " + version + "; program version " + (metadata?.ProgramVersion?.ToString() ?? "null") + ".");
		}
	}
}
