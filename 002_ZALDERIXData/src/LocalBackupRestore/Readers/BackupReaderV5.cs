/*
 * Restores format 4 and 5 archives, which carry only the datafile. The entry is first extracted to
 * a temporary file to compare its applied migrations with those this build knows; only if none is
 * unknown is the live datafile overwritten and migrated.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.PersistenceStores.Local;

namespace ZALDERIX.Data.LocalBackupRestore.Readers
{
	internal sealed class BackupReaderV5 : BackupReader
	{
		public BackupReaderV5(System.IO.Compression.ZipArchive archive, Context databaseContext) : base(archive, databaseContext)
		{
		}

		protected override Task ReadInternal()
		{
			var path = DatabaseContext.Database.GetDbConnection().DataSource;

			var entry = GetRequiredEntry("datafile.stdb");
			// Throws before the live file is touched, so a rejected backup leaves the current
			// database in place.
			EnsureDatabaseMigrationsAreValid(entry);
			entry.ExtractToFile(path, overwrite: true);

			// To be safe, migrate the database to the current version.
			DatabaseContext.Database.Migrate();
			return Task.CompletedTask;
		}

		private void EnsureDatabaseMigrationsAreValid(System.IO.Compression.ZipArchiveEntry entry)
		{
			var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			entry.ExtractToFile(tempPath, overwrite: true);
			using (var ctx = new Context(tempPath))
			{
				var appliedMigrations = ctx.Database.GetAppliedMigrations();
				var knownMigrations   = ctx.Database.GetMigrations();

				// Example: applied A, B, X against known A, B, C gives the list X, so the restore
				// stops with a VersionException.
				var unknownMigrations = appliedMigrations.Except(knownMigrations).ToList();
				if (unknownMigrations.Any())
					throw new VersionException("This file has database migrations applied that this app version doesn't recognize. First unknown applied migration is '" + unknownMigrations.First() + "'; latest applied is '" + appliedMigrations.LastOrDefault() + "'; latest known is '" + knownMigrations.LastOrDefault() + "'.");

				DatabaseContext.Database.Migrate();
			}
			Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools(); // pooled connections must not hold the temporary file nor the datafile replaced next

			try
			{
				File.Delete(tempPath);
			}
			catch (Exception e)
			{
				// A leftover temporary file is only reported on the console and does not fail the
				// restore.
				System.Console.WriteLine("Couldn't delete temporary file: " + e.ToString());
			}
		}
	}
}
