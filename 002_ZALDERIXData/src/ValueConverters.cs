/*
 * System.Text.Json converters for three domain value types, each written as a single JSON string.
 * The two identifiers are written as their Value, and a federal district as its Code, which is
 * looked up through FederalDistricts when read.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain;

namespace ZALDERIX.Data
{
    public sealed class RoamingDatabaseIdentifierJsonConverter : JsonConverter<RoamingDatabaseIdentifier>
    {
        public override RoamingDatabaseIdentifier Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // A JSON null is rejected so that no identifier is built around null. Any other string
            // is wrapped as given.
            var val = reader.GetString();

            if (val is null)
            {
                throw new JsonException("Null RoamingDatabaseIdentifier was not expected here.");
            }

            return new RoamingDatabaseIdentifier(val);
        }

        public override void Write(Utf8JsonWriter writer, RoamingDatabaseIdentifier value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.Value);
        }
    }

    public sealed class InstallationMachineIdentifierJsonConverter : JsonConverter<InstallationMachineIdentifier>
    {
        public override InstallationMachineIdentifier Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Follows the same null rule as the roaming database identifier reader.
            var val = reader.GetString();

            if (val is null)
            {
                throw new JsonException("Null InstallationMachineIdentifier was not expected here.");
            }

            return new InstallationMachineIdentifier(val);
        }

        public override void Write(Utf8JsonWriter writer, InstallationMachineIdentifier value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.Value);
        }
    }

    public sealed class FederalDistrictJsonConverter : JsonConverter<FederalDistrict>
    {
        public override FederalDistrict Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // A JSON null is rejected before any lookup takes place.
            var val = reader.GetString();

            if (val is null)
            {
                throw new JsonException("Null FederalDistrict was not expected here.");
            }

            // The district is resolved from its code rather than constructed, so Write must emit
            // Code for the round trip to work.
            return FederalDistricts.GetFederalDistrictFromCode(val);
        }

        public override void Write(Utf8JsonWriter writer, FederalDistrict value, JsonSerializerOptions options)
        {
            // Only the code is written; the rest of the district is recovered from it when read.
            writer.WriteStringValue(value.Code);
        }
    }
}
