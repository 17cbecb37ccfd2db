/*
 * Keeps roaming settings as JSON strings in the RoamingConfiguration table through an Entity
 * Framework Core Context. Reads query the set without tracking, and writes and deletes are sent as
 * raw SQL straight to the database, so they take effect without SaveChanges and bypass the change
 * tracker. Its JSON handling matches LocalStore, except that a malformed value throws instead of
 * being logged and read as absent.
 */
using DynamicData.Kernel;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Text.Json;

using ZALDERIX.Domain;
using ZALDERIX.Data.PersistenceStores.Roaming;

namespace ZALDERIX.Data.PersistenceStores
{
    public sealed class RoamingStore : KeyValueStore
    {
        private Context Context { get; }
        private JsonSerializerOptions JsonOptions { get; } =
            DefaultJsonSerializerOptions;

        public RoamingStore(Context context)
        {
            this.Context = context ?? throw new ArgumentNullException(nameof(context));
        }

        protected override string GetRaw(
            StoreEntry entry)
        {
            // SingleOrDefault returns null when no row has the key and throws if more than one
            // does; the ?. operator then yields null, so GetCore reports None.
            return this.Context.RoamingConfiguration.AsNoTracking().SingleOrDefault(r => r.Key == entry.Key)?.Value;
        }

        protected override Optional<T> GetCore<T>(
            StoreEntry entry)
        {
            string json = this.GetRaw(entry);

            if (json == null)
            {
                return Optional.None<T>();
            }
            else
            {
                // Deserializes by entry.Type, and the cast T converts implicitly to an Optional
                // that holds the value.
                return (T)JsonSerializer.Deserialize(json, entry.Type, this.JsonOptions);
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

            // EF Core turns the {0} and {1} placeholders into SQL parameters, so the key and the
            // JSON are never spliced into the command text.
            this.Context.Database.ExecuteSqlRaw(
                @"INSERT INTO ""RoamingConfiguration"" (""Key"", ""Value"") VALUES ({0}, {1})
ON CONFLICT(""Key"") DO UPDATE SET ""Key"" = {0}, ""Value"" = {1};",
                entry.Key, value);
        }

        protected override void RemoveRaw(
            string key)
        {
            this.Context.Database.ExecuteSqlRaw(
                @"DELETE FROM ""RoamingConfiguration"" WHERE ""Key"" = {0};",
                key);
        }

        protected override void SetCore<T>(
            StoreEntry entry,
            T value)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }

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

        public void EnsureMigrated(
            LegacyRoamingEntityMigrationPlan migrationPlan)
        {
            if (migrationPlan == null)
            {
                throw new ArgumentNullException(nameof(migrationPlan));
            }

            migrationPlan.Migrate(this);
        }

        public RoamingDatabaseIdentifier EnsureRoamingDatabaseIdentifier()
        {
            Optional<RoamingDatabaseIdentifier> value = this.Get(RoamingOptions.RoamingDatabaseIdentifier);

            // Only a missing entry triggers creation; a stored identifier is returned without
            // further checks, and a new one is saved so later calls reuse it.
            if (!value.HasValue)
            {
                value = Optional.Some(RoamingDatabaseIdentifier.Create());
                this.Set(RoamingOptions.RoamingDatabaseIdentifier, value.Value);
            }

            return value.Value;
        }
    }
}
