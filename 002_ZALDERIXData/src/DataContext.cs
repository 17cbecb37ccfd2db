/*
 * Bundles three stores behind one disposable object: a local store over a SQLite connection, the
 * EF Core Context, and a roaming store built on that Context. The local store is created and its
 * connection opened in the constructor, while Context and the roaming context are created only on
 * first access. EnsureMigrated brings the local store, the EF database and the roaming store up to
 * date, in that order. Dispose releases only what this object created, then calls the onDispose
 * callback.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Data.PersistenceStores.Roaming;

namespace ZALDERIX.Data
{
    public sealed class DataContext : IDisposable, ILocalOnlyDataContext
    {
        /// <summary>
        /// options and onDispose must not be null; onDispose runs at the end of every Dispose call.
        /// </summary>
        public DataContext(DataContextOptions options, Action<DataContext> onDispose, ILoggerFactory loggerFactory)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            _onDisposeAction = onDispose ?? throw new ArgumentNullException(nameof(onDispose));
            
            _localMigrationPlan = options.LocalMigrationPlan;
            _roamingMigrationPlan = options.RoamingMigrationPlan;

            // A caller-supplied DbConnection is used as is and never disposed here. Otherwise a
            // new connection to Filename is created and recorded in _ownedLocalStoreConnection, so
            // that Dispose closes it.
            var connection = options.LocalStoreContextOptions.DbConnection
                ?? (_ownedLocalStoreConnection = new SqliteConnection($"Data Source={options.LocalStoreContextOptions.Filename}"));

            var localStore = new LocalStore(connection, loggerFactory.CreateLogger<LocalStore>());
            LocalContext = new LocalPersistenceStoreContext(localStore);

            _lazyDbContext = new Lazy<Context>(() => new Context(options.DatabaseDbContextOptions));
            // Reads DbContext, so the first access to RoamingContext also creates the Context.
            _lazyRoamingContext = new Lazy<RoamingPersistenceStoreContext>(() => new RoamingPersistenceStoreContext(DbContext, options.AuthStore));

            // Opened even when the caller supplied the connection, after LocalStore has already
            // received it.
            connection.Open();
        }

        private readonly Lazy<Context> _lazyDbContext;
        private readonly Lazy<RoamingPersistenceStoreContext> _lazyRoamingContext;

        public Context DbContext => _lazyDbContext.Value;
        public RoamingPersistenceStoreContext RoamingContext => _lazyRoamingContext.Value;
        public LocalPersistenceStoreContext LocalContext { get; }

        private readonly SqliteConnection _ownedLocalStoreConnection;
        private readonly LegacyLocalEntityMigrationPlan _localMigrationPlan;
        private readonly LegacyRoamingEntityMigrationPlan _roamingMigrationPlan;
        private readonly Action<DataContext> _onDisposeAction;

        /// <summary>
        /// The roaming store is built on DbContext, so its plan runs after Migrate() has updated
        /// that schema. Calling this creates both lazy contexts.
        /// </summary>
        public void EnsureMigrated()
        {
            EnsureLocalContextMigrated();
            DbContext.Database.Migrate();
            RoamingContext.RoamingStore.EnsureMigrated(_roamingMigrationPlan);
        }

        /// <summary>
        /// Touches only the local store, so it can run without ever creating the EF Context.
        /// </summary>
        public void EnsureLocalContextMigrated()
        {
            LocalContext.LocalStore.EnsureMigrated(_localMigrationPlan);

        }

        public void Dispose()
        {
            // Checks IsValueCreated so that a DataContext which never used DbContext does not
            // build one just to dispose it. The roaming context is not disposed separately, and a
            // caller-supplied connection is left open.
            if (_lazyDbContext.IsValueCreated)
            {
                DbContext.Dispose();
            }

            _ownedLocalStoreConnection?.Dispose();

            _onDisposeAction(this);
        }
    }

    /// <summary>
    /// Options used to build an db context wrapper for ZALDERIX specialized for local store access.
    /// </summary>
    public sealed class LocalStoreContextOptions
    {
        /// <summary>
        /// Only one of these is set, depending on the constructor; DataContext uses DbConnection
        /// when present and otherwise falls back to Filename.
        /// </summary>
        public string Filename { get; }
        public SqliteConnection DbConnection { get; }

        public LocalStoreContextOptions(string filename)
        {
            // Empty or whitespace names are rejected here, before they reach the connection string
            // that DataContext builds.
            if (String.IsNullOrWhiteSpace(filename))
                throw new ArgumentException($"'{nameof(filename)}' cannot be null or whitespace.", nameof(filename));

            this.Filename = filename;
        }

        public LocalStoreContextOptions(SqliteConnection dbConnection)
        {
            this.DbConnection = dbConnection ?? throw new ArgumentNullException(nameof(dbConnection));
        }
    }
}
