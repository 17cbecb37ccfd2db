/*
 * Connects the transcript rate id and rate group id types to storage and serialization. The JSON
 * converters write each id as its string Value and wrap it again on read. The EF converters map
 * each id to a string column, and the value generators create fresh ids when rows are added.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using ZALDERIX.Domain;

namespace ZALDERIX.Data
{
    /*
     * JSON.
     */
    public sealed class TranscriptRateIdJsonConverter : JsonConverter<TranscriptRateId>
    {
        public override TranscriptRateId Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // A JSON null makes GetString return null, which is rejected below. A non-string token
            // makes GetString throw.
            var val = reader.GetString();

            if (val is null)
            {
                throw new JsonException("Null TranscriptRateId was not expected here.");
            }

            return new TranscriptRateId(val);
        }

        public override void Write(Utf8JsonWriter writer, TranscriptRateId value, JsonSerializerOptions options)
        {
            // Writes only the inner string, which is the form Read expects.
            writer.WriteStringValue(value.Value);
        }
    }

    /*
     * Entity Framework.
     */
    public sealed class TranscriptRateIdEfConverter : ValueConverter<TranscriptRateId, string>
    {
        /// <summary>
        /// The constructor is private, so this shared instance is the only one.
        /// </summary>
        public static readonly TranscriptRateIdEfConverter Instance = new TranscriptRateIdEfConverter();

        /// <summary>
        /// The id is stored as its raw Value string and wrapped again on load.
        /// </summary>
        private TranscriptRateIdEfConverter() : base(id => id.Value, s => new TranscriptRateId(s)) { }
    }

    public sealed class TranscriptRateIdValueGenerator : ValueGenerator<TranscriptRateId>
    {
        /// <summary>
        /// False means the generated ids are real values that are saved, not placeholders that EF
        /// replaces at save time.
        /// </summary>
        public override bool GeneratesTemporaryValues { get => false; }
        /// <summary>
        /// Each call creates a fresh id through TranscriptRateId.Create, whatever the entry.
        /// </summary>
        public override TranscriptRateId Next(EntityEntry entry) => TranscriptRateId.Create();
    }

    /*
     * JSON.
     */
    public sealed class TranscriptRateGroupIdJsonConverter : JsonConverter<TranscriptRateGroupId>
    {
        public override TranscriptRateGroupId Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Follows the same rule as the rate id reader: null is rejected and any other string
            // is wrapped as given.
            var val = reader.GetString();

            if (val is null)
            {
                throw new JsonException("Null TranscriptRateGroupId was not expected here.");
            }

            return new TranscriptRateGroupId(val);
        }

        public override void Write(Utf8JsonWriter writer, TranscriptRateGroupId value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.Value);
        }
    }

    /*
     * Entity Framework.
     */
    public sealed class TranscriptRateGroupIdEfConverter : ValueConverter<TranscriptRateGroupId, string>
    {
        /// <summary>
        /// The constructor is private, so this shared instance is the only one.
        /// </summary>
        public static readonly TranscriptRateGroupIdEfConverter Instance = new TranscriptRateGroupIdEfConverter();

        private TranscriptRateGroupIdEfConverter() : base(id => id.Value, s => new TranscriptRateGroupId(s)) { }
    }

    public sealed class TranscriptRateGroupIdValueGenerator : ValueGenerator<TranscriptRateGroupId>
    {
        /// <summary>
        /// The generated group ids are permanent rather than temporary.
        /// </summary>
        public override bool GeneratesTemporaryValues { get => false; }
        public override TranscriptRateGroupId Next(EntityEntry entry) => TranscriptRateGroupId.Create();
    }
}
