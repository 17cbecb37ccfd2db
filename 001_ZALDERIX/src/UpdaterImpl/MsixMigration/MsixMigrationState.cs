/*
 * Serialized migration state; JsonPropertyName keeps the JSON name equal to the property name
 * whatever naming policy is in use.
 */
using System.Text.Json.Serialization;

namespace ZALDERIX.UpdaterImpl.MsixMigration
{
    internal sealed class MsixMigrationState
    {
        [JsonPropertyName(nameof(WaitForProcessExit))]
        public WaitForProcessExit? WaitForProcessExit { get; init; }
    }
}
