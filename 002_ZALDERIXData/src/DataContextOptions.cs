/*
 * Holds the settings a DataContext is built from: the EF Core options for the main SQLite
 * database, the local store options, the authorization profile store and two legacy migration
 * plans. One constructor takes prebuilt database options and lets both migration plans default.
 * The other builds the database and local store options from two file names and requires every
 * argument.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace ZALDERIX.Data;

public sealed class DataContextOptions
{
	public DbContextOptions<Context> DatabaseDbContextOptions { get; }

	public string DatabaseFilename { get; }
	public LocalStoreContextOptions LocalStoreContextOptions { get; }
	public PersistenceStores.IAuthorizationProfilePersistenceStore AuthStore { get; }
	public PersistenceStores.Local.LegacyLocalEntityMigrationPlan LocalMigrationPlan { get; }
	public PersistenceStores.Roaming.LegacyRoamingEntityMigrationPlan RoamingMigrationPlan { get; }

	public DataContextOptions(DbContextOptions<Context> databaseDbContextOptions, LocalStoreContextOptions localStoreContextOptions, PersistenceStores.IAuthorizationProfilePersistenceStore authStore, PersistenceStores.Local.LegacyLocalEntityMigrationPlan? localMigrationPlan = null, PersistenceStores.Roaming.LegacyRoamingEntityMigrationPlan? roamingMigrationPlan = null)
	{
		DatabaseDbContextOptions = databaseDbContextOptions ?? throw new ArgumentNullException(nameof(databaseDbContextOptions));
		DatabaseFilename = null!;
		LocalStoreContextOptions = localStoreContextOptions ?? throw new ArgumentNullException(nameof(localStoreContextOptions));
		AuthStore = authStore ?? throw new ArgumentNullException(nameof(authStore));
		// A missing plan becomes one over two null read-only stores, one for the V1 and one for
		// the V2 settings root, so both plan properties are set even when the caller passes no
		// plans.
		LocalMigrationPlan = localMigrationPlan ?? new(PersistenceStores.NullReadOnlyEntityStore<Settings.Local.V1.LocalRoot>.Create(null), PersistenceStores.NullReadOnlyEntityStore<Settings.Local.V2.LocalRoot>.Create(null));
		RoamingMigrationPlan = roamingMigrationPlan ?? new(PersistenceStores.NullReadOnlyEntityStore<Settings.Roaming.V1.UserInformation.RoamingRoot>.Create(null), PersistenceStores.NullReadOnlyEntityStore<Settings.Roaming.V2.RoamingRoot>.Create(null));
	}

	public DataContextOptions(string databaseFilename, string localStoreFilename, PersistenceStores.IAuthorizationProfilePersistenceStore authStore, PersistenceStores.Local.LegacyLocalEntityMigrationPlan localMigrationPlan, PersistenceStores.Roaming.LegacyRoamingEntityMigrationPlan roamingMigrationPlan)
	{
		if (string.IsNullOrWhiteSpace(databaseFilename)) throw new ArgumentException($"'{nameof(databaseFilename)}' cannot be null or whitespace.", nameof(databaseFilename));
		if (string.IsNullOrWhiteSpace(localStoreFilename)) throw new ArgumentException($"'{nameof(localStoreFilename)}' cannot be null or whitespace.", nameof(localStoreFilename));

		// Names that differ only by case, such as App.db and app.db, are rejected, because on a
		// case-insensitive file system they can name the same file.
		if (StringComparer.InvariantCultureIgnoreCase.Equals(databaseFilename, localStoreFilename))
		{
			throw new ArgumentException("Filenames cannot be the same.");
		}

		// Builds a SQLite connection string from the file name; for example, data.db gives Data
		// Source=data.db.
		DatabaseDbContextOptions = new DbContextOptionsBuilder<Context>().UseSqlite("Data Source=" + databaseFilename).Options;
		DatabaseFilename = databaseFilename;
		LocalStoreContextOptions = new(localStoreFilename);
		AuthStore = authStore ?? throw new ArgumentNullException(nameof(authStore));
		// Unlike the other constructor, this one has no default plans and throws on a null plan.
		LocalMigrationPlan = localMigrationPlan ?? throw new ArgumentNullException(nameof(localMigrationPlan));
		RoamingMigrationPlan = roamingMigrationPlan ?? throw new ArgumentNullException(nameof(roamingMigrationPlan));
	}
}
