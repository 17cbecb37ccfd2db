using System;

namespace ZALDERIX.Domain
{
    /// <summary>Identifies one installation of the program on one machine; kept in the local store and written into backups.</summary>
    public readonly record struct InstallationMachineIdentifier(string Value)
    {
        public static InstallationMachineIdentifier Create() => new InstallationMachineIdentifier(Guid.NewGuid().ToString("N"));

        /// <summary>The identifier held in <paramref name="value"/>, or null when it is not one.</summary>
        public static InstallationMachineIdentifier? TryGet(string value)
            => Guid.TryParseExact(value, "N", out _) ? new InstallationMachineIdentifier(value) : null;

        public override string ToString() => Value;
    }
}
