/*
 * Registers the client-sharing service with dependency injection and converts client exchange
 * identifiers to and from plain JSON strings. The enum names three ways a read can fail.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Text;
using System.Text.Json;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.ClientShare
{
    public static class ClientShareServiceExtensions
    {
        public static IServiceCollection AddClientShareService(this IServiceCollection serviceDescriptors)
        {
            // Transient, so every resolution of ClientShareService gets a new instance and the
            // container shares none between callers.
            serviceDescriptors.AddTransient<ClientShareService>();

            return serviceDescriptors;
        }
    }

    public enum FailedReadResult
    {
        WrongVersion,
        CorruptFile,
        IOError
    }

    public sealed class ClientExchangeIdentifierJsonConverter : System.Text.Json.Serialization.JsonConverter<ClientExchangeIdentifier?>
    {
        public override ClientExchangeIdentifier? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // GetString gives null for a JSON null token and throws for non-string tokens such as
            // numbers.
            var s = reader.GetString();
            if (s is null) return null; 
            return new ClientExchangeIdentifier(s);
        }

        public override void Write(Utf8JsonWriter writer, ClientExchangeIdentifier? value, JsonSerializerOptions options)
        {
            // A null identifier is written as JSON null, which Read turns back into null.
            writer.WriteStringValue(value?.Value);
        }
    }
}
