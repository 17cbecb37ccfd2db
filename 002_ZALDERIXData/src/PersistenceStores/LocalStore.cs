/*
 * Stores local settings as JSON text in a SQLite table named LocalConfiguration, one row per key,
 * using raw commands on a connection supplied by the caller. Reads deserialize using the entry's
 * runtime Type and treat missing rows or unparsable JSON as None, while writes upsert and a null
 * value deletes the row. EnsureMigrated prepares the store: it creates the table when absent, runs
 * the legacy plan, steps the stored options version forward, and then guarantees both machine
 * identifiers, inside one serializable transaction when one can be started.
 */
using DynamicData.Kernel;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;
using System;
using System.Data;
using System.Data.Common;
using System.Text.Json;

using ZALDERIX.Domain;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Data.Properties;

namespace ZALDERIX.Data.PersistenceStores
{
    public sealed class LocalStore : KeyValueStore
    {
        internal SqliteConnection Connection { get; }

        private JsonSerializerOptions JsonOptions { get; } =
            DefaultJsonSerializerOptions;
        private ILogger<LocalStore> Logger { get; }

        public LocalStore(
            SqliteConnection connection,
            ILogger<LocalStore> logger)
        {
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.Logger = logger;
        }

        protected override Optional<T> GetCore<T>(
            StoreEntry entry)
        {
            string json = this.GetRaw(entry);

            if (json == null)
            {
                return Optional.None<T>();
            }

            try
            {
                // Deserializes to entry.Type rather than T, so the entry's declared type decides
                // the JSON shape; T only types the result.
                return Optional.Some<T>((T)JsonSerializer.Deserialize(json, entry.Type, this.JsonOptions));
            }
            catch (JsonException ex)
            {
                // A malformed value is logged with its key and raw text and read as absent, so the
                // Ensure methods below replace an identifier whose JSON no longer parses.
                this.Logger.LogWarning(ex, "Can't deserialize value in entry \'{entryKey}\'. Value \'{entryValue}\'.", entry.Key, json);
                return Optional.None<T>();
            }
        }

        protected override string GetRaw(
            StoreEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }

            using var cmd = this.Connection.CreateCommand();
            cmd.CommandText = @"SELECT ""Value"" FROM ""LocalConfiguration"" WHERE ""Key"" = @key";
            cmd.Parameters.AddWithValue("key", entry.Key);

            // ExecuteScalar yields null when no row matches, which GetCore treats as a missing
            // entry.
            return (string)cmd.ExecuteScalar();
        }

        protected override void SetCore<T>(
            StoreEntry entry,
            T value)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }

            // A null value deletes the row, so storing null and never storing look the same to
            // readers.
            if (value == null)
            {
                this.Remove(entry);
            }
            else
            {
                string json = JsonSerializer.Serialize(
                    value: value,
                    options: JsonOptions);

                this.SetRaw(entry, json);
            }
        }

        protected override void SetRaw(
            StoreEntry entry,
            string value)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }

            using var cmd = this.Connection.CreateCommand();
            // Inserts a new key or overwrites the existing row's value; the conflict clause
            // depends on Key being unique in the table.
            cmd.CommandText = @"INSERT INTO ""LocalConfiguration"" (""Key"", ""Value"") VALUES (@key, @value) ON CONFLICT(""Key"") DO UPDATE SET ""Key"" = @key, ""Value"" = @value;";
            cmd.Parameters.AddWithValue("key", entry.Key);
            cmd.Parameters.AddWithValue("value", value);
            cmd.ExecuteNonQuery();
        }

        protected override void RemoveRaw(
            string key)
        {
            using var cmd = this.Connection.CreateCommand();
            cmd.CommandText = @"DELETE FROM ""LocalConfiguration"" WHERE ""Key"" = @key;";
            cmd.Parameters.AddWithValue("key", key);
            cmd.ExecuteNonQuery();
        }

        public void EnsureMigrated(
            LegacyLocalEntityMigrationPlan legacyMigrationPlan)
        {
            if (legacyMigrationPlan == null)
            {
                throw new ArgumentNullException(nameof(legacyMigrationPlan));
            }

            SqliteTransaction transaction;

            // If the connection is open but cannot begin a transaction, the filter lets work
            // continue without one and each statement then stands alone; on a connection that is
            // not open the exception is not caught and migration stops.
            try
            {
                transaction = this.Connection.BeginTransaction(
                    isolationLevel: IsolationLevel.Serializable);
            }
            catch (System.InvalidOperationException ex)
                    when (this.Connection.State == ConnectionState.Open)
            {
                // Ignore, because read/write state changes require
                // a connection to not be open already.
                this.Logger.LogWarning(
                    exception: ex,
                    message: "Couldn\'t start a transaction because one is already enlisted for this connection.");

                transaction = null;
            }

            // Disposing an uncommitted transaction rolls it back, so an exception below undoes
            // earlier steps; a null transaction makes this using do nothing.
            using var transactionScope = transaction;

            var tableExistsCommand = this.Connection.CreateCommand();
            tableExistsCommand.CommandText = @"SELECT EXISTS (SELECT 1 FROM ""sqlite_master"" WHERE ""type"" = 'table' AND ""name"" = 'LocalConfiguration');";
            // SQLite's EXISTS returns an integer that Microsoft.Data.Sqlite surfaces as long, 1
            // when the table exists and 0 otherwise.
            long tableExists = (long)tableExistsCommand.ExecuteScalar();

            if (tableExists == 0)
            {
                var initialMigrationCommand = this.Connection.CreateCommand();
                // The table is created first because the legacy plan is handed this store and the
                // version read below queries the same table.
                initialMigrationCommand.CommandText = Resources.LocalConfiguration_Version3_InitialMigration;

                initialMigrationCommand.ExecuteNonQuery();
            }

            legacyMigrationPlan.Migrate(this);

            // Reads .Value without checking HasValue, so the version entry must already be stored
            // once the steps above have run.
            int initialOptionsVersion = this.Get(LocalOptions.LocalOptionsVersion).Value;
            int finalOptionsVersion = initialOptionsVersion;

            // The steps are separate ifs, so a store at version 3 goes 3 to 4 and then 4 to 5 in
            // one call, one at 4 takes only the second step, and any other version is left
            // unchanged.
            if (finalOptionsVersion == 3)
            {
                finalOptionsVersion++;

                // Store new version.
                this.Set(
                    LocalOptions.LocalOptionsVersion,
                    3 + 1);

                var migrateStoredMachineIdentifier = this.Connection.CreateCommand();
                // Renames the row's key in place, keeping its JSON as stored, so the value moves
                // to the MachineTelemetryId entry without being deserialized.
                migrateStoredMachineIdentifier.CommandText = @"UPDATE ""LocalConfiguration"" SET ""Key"" = 'Installation/MachineTelemetryId' WHERE ""Key"" = 'Installation/MachineId';";
                migrateStoredMachineIdentifier.ExecuteNonQuery();

                this.Logger.LogDebug(
                    "Applied options version 3 -> 4.");
            }

            if (finalOptionsVersion == 4)
            {
                finalOptionsVersion++;

                // Store new version.
                this.Set(
                    LocalOptions.LocalOptionsVersion,
                    4 + 1);

                var migrateLegacyMachineIdentifier = this.Connection.CreateCommand();
                migrateLegacyMachineIdentifier.CommandText = @"UPDATE ""LocalConfiguration"" SET ""Key"" = 'Installation/MachineTelemetryId' WHERE ""Key"" = 'Installation/LegacyMachineId';";
                migrateLegacyMachineIdentifier.ExecuteNonQuery();

                this.Logger.LogDebug(
                    "Applied options version 4 -> 5.");
            }

            // Example: starting at 3 logs "from 3 to 5"; starting at 5 logs nothing.
            if (initialOptionsVersion != finalOptionsVersion)
            {
                this.Logger.LogInformation("Finished applying options version upgrade from {start} to {finish}.", initialOptionsVersion, finalOptionsVersion);
            }

            // These run after the key renames, so a migrated telemetry id is found and kept rather
            // than replaced by a new one.
            this.EnsureInstallationMachineIdentifier();
            this.EnsureMachineTelemetryIdentifier();

            if (transaction != null)
            {
                transaction.Commit();
            }
        }

        public InstallationMachineIdentifier EnsureInstallationMachineIdentifier()
        {
            Optional<InstallationMachineIdentifier> value = this.Get(LocalOptions.Installation.MachineId);

            // Regenerates when the entry is missing, unreadable or holds a value that
            // InstallationMachineIdentifier.TryGet rejects, and saves the replacement so later
            // calls return the same id.
            if (!value.HasValue || !InstallationMachineIdentifier.TryGet(value.Value.Value).HasValue)
            {
                value = Optional.Some(InstallationMachineIdentifier.Create());
                this.Set(LocalOptions.Installation.MachineId, value.Value);
                this.Logger.LogInformation("Generated new MachineId {id}.", value.Value);
            }

            return value.Value;
        }

        public Guid EnsureMachineTelemetryIdentifier()
        {
            Optional<Guid> value = this.Get(LocalOptions.Installation.MachineTelemetryId);

            // An empty Guid counts as missing, so it is replaced with a new random Guid that is
            // saved for later calls.
            if (!value.HasValue || value.Value == Guid.Empty)
            {
                value = Optional.Some(Guid.NewGuid());
                this.Set(LocalOptions.Installation.MachineTelemetryId, value.Value);
                this.Logger.LogInformation("Generated new MachineTelemetryId {guid}.", value.Value);
            }

            return value.Value;
        }
    }
}
