/*
 * The process that a migrated MSIX instance must wait for before it starts: the legacy
 * installation's process, identified by id, main module path and start time.
 */
using System;
using System.Text.Json.Serialization;

namespace ZALDERIX.UpdaterImpl.MsixMigration
{
    internal sealed class WaitForProcessExit
    {
        [JsonPropertyName(nameof(ProcessId))]
        public int ProcessId { get; init; }

        [JsonPropertyName(nameof(ProcessModuleFileName))]
        public string? ProcessModuleFileName { get; init; }

        [JsonPropertyName(nameof(ProcessStartTime))]
        public DateTime ProcessStartTime { get; init; }
    }
}
