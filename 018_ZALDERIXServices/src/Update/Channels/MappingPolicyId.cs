/*
 * Names a mapping policy in the channel document; channel mappings and announcements refer to
 * policies by this id, and two ids with the same string are equal.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZALDERIX.Services.Update.Channels;

public readonly record struct MappingPolicyId(string Value)
{
    public override string ToString() => Value;
}

public sealed class MappingPolicyIdJsonConverter : JsonConverter<MappingPolicyId>
{
    public override MappingPolicyId Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var value = reader.GetString();
        return value == null
            ? throw new JsonException("Null MappingPolicyId was not expected here.")
            : new MappingPolicyId(value);
    }

    public override void Write(Utf8JsonWriter writer, MappingPolicyId value, JsonSerializerOptions options)
        => writer.WriteStringValue(value.Value);
}
