/*
 * Converts AnnouncementId to and from a bare JSON string that holds its Value.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZALDERIX.Domain.Announcers;

namespace ZALDERIX.Services.Update.Channels
{
    public sealed class AnnouncementIdJsonConverter
        : JsonConverter<AnnouncementId>
    {
        public override AnnouncementId Read(
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            // A JSON null token yields null here and is rejected. A non-string token makes
            // GetString throw InvalidOperationException.
            var value = reader.GetString();
            return value == null
                ? throw new JsonException("Null AnnouncementId was not expected here.")
                : new AnnouncementId(value);
        }
        /// <summary>
        /// Writes only the wrapped Value as a string, the same form that Read accepts.
        /// </summary>
        public override void Write(
            Utf8JsonWriter writer,
            AnnouncementId value,
            JsonSerializerOptions options) => writer.WriteStringValue(value.Value);
    }
}
