using System.IO.Compression;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.PersistenceStores.Roaming;
using ZALDERIX.Data.Settings.Roaming;
using ZALDERIX.Data.Settings.Roaming.V2;

namespace ZALDERIX.Data.LocalBackupRestore.Readers
{
	internal sealed class BackupReaderV2 : BackupReader
	{
		public BackupReaderV2(System.IO.Compression.ZipArchive archive, Context databaseContext) : base(archive, databaseContext)
		{
		}

		private void ReadDatabase()
		{
			// Save to the location currently opened by the database context.
			var path = DatabaseContext.Database.GetDbConnection().DataSource;

			var entry = GetRequiredEntry("datafile.stdb");
			Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools(); // pooled connections must not hold the file replaced here
			entry.ExtractToFile(path, overwrite: true);

			// To be safe, migrate the database to the current version.
			DatabaseContext.Database.Migrate();
		}

		private void ReadRoamingConfiguration()
		{
			using (var stream = GetRequiredEntry("userconfig.dat").Open())
			using (var reader = new UserInformationV1EntityStore(stream))
			{
				var migrationPlan = new LegacyRoamingEntityMigrationPlan(reader, new NullEntityStore<RoamingRoot>());
				var store = new RoamingStore(DatabaseContext);
				store.EnsureMigrated(migrationPlan);
			}
		}

		protected override Task ReadInternal()
		{
			ReadDatabase();
			ReadRoamingConfiguration();
			return Task.CompletedTask;
		}
	}
}
