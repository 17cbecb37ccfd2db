/*
 * Defines the shared read and write surface for typed settings stores that keep each entry as a
 * JSON string under a text key. Public Get and Set calls go through abstract GetCore and SetCore,
 * which subclasses implement against their own storage, and absence is expressed as an empty
 * Optional rather than null. A single static JsonSerializerOptions instance with custom converters
 * is built once, so every subclass serializes with the same converter set.
 */
using DynamicData.Kernel;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Data.PersistenceStores
{
    /// <summary>
    /// Both directions use DateOnly's current-culture default format, so a stored date parses back
    /// only under a culture that formats dates the same way.
    /// </summary>
    internal sealed class DateOnlyJsonConverter : JsonConverter<DateOnly>
    {
        public override DateOnly Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
            => DateOnly.Parse(reader.GetString());

        public override void Write(Utf8JsonWriter writer, DateOnly value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString());
    }

    public abstract class KeyValueStore
    {
        protected abstract string GetRaw(StoreEntry entry);
        protected abstract Optional<T> GetCore<T>(StoreEntry entry);
        protected abstract void SetRaw(StoreEntry entry, string value);
        protected abstract void SetCore<T>(StoreEntry entry, T value);
        protected abstract void RemoveRaw(string key);

        protected static JsonSerializerOptions DefaultJsonSerializerOptions { get; }

        /// <summary>
        /// Runs once, before any KeyValueStore subclass is first used, so all stores share this one
        /// converter list.
        /// </summary>
        static KeyValueStore()
        {
            DefaultJsonSerializerOptions = new JsonSerializerOptions();

            DefaultJsonSerializerOptions.Converters.Add(new DateOnlyJsonConverter());
            DefaultJsonSerializerOptions.Converters.Add(new TranscriptRateIdJsonConverter());
            DefaultJsonSerializerOptions.Converters.Add(new TranscriptRateGroupIdJsonConverter());
            DefaultJsonSerializerOptions.Converters.Add(new RoamingDatabaseIdentifierJsonConverter());
            DefaultJsonSerializerOptions.Converters.Add(new InstallationMachineIdentifierJsonConverter());
            DefaultJsonSerializerOptions.Converters.Add(new FederalDistrictJsonConverter());
        }

        public Optional<T> Get<T>(StoreEntry<T> entry)
            => this.GetCore<T>(entry);

        /// <summary>
        /// An Optional with no value deletes the entry instead of storing an empty value, so a
        /// later Get returns None.
        /// </summary>
        public void Set<T>(StoreEntry<T> entry, Optional<T> value)
            where T : class
        {
            if (value.HasValue)
            {
                this.SetCore<T>(entry, value.Value);
            }
            else
            {
                this.Remove(entry);
            }
        }

        public void Set<T>(StoreEntry<T> entry, T value)
            where T : class
        {
            this.SetCore<T>(entry, value);
        }

        /// <summary>
        /// Both struct overloads pass a nullable T to SetCore, whose null check removes the entry,
        /// so passing null clears it.
        /// </summary>
        public void Set<T>(StoreEntry<T?> entry, T? value)
            where T : struct
        {
            this.SetCore<T?>(entry, value);
        }

        public void Set<T>(StoreEntry<T> entry, T? value)
            where T : struct
        {
            this.SetCore<T?>(entry, value);
        }

        protected void Remove(StoreEntry entry)
        {
            this.RemoveRaw(entry.Key);
        }
    }
}
