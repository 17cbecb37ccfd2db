using System;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>What the local store knows about this installation: the last program version that ran and the machine's identifiers.</summary>
    public sealed class Installation
    {
        public Version LastKnownVersion { get; set; }

        public Guid MachineTelemetryId { get; set; }

        public InstallationMachineIdentifier MachineId { get; set; }

        public Installation()
            : this(null, Guid.Empty, default(InstallationMachineIdentifier)) { }

        public Installation(Version lastKnownVersion, Guid machineTelemetryId, InstallationMachineIdentifier machineId)
        {
            LastKnownVersion = lastKnownVersion;
            MachineTelemetryId = machineTelemetryId;
            MachineId = machineId;
        }
    }
}
