/*
 * Saves an Installation's program version and two machine identifiers as three separate LocalStore
 * keys, and rebuilds the model from them. Read falls back to the default model's field for any key
 * without a value, Write stores all three fields, and EnsureLatestProgramVersion overwrites only
 * the version key.
 */
using System;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.Data.PersistenceStores.Local
{
    public sealed class InstallationPersistenceStore : IPersistenceStore<Installation>
    {
        private LocalStore Store { get; }

        private Installation DefaultModel { get; }

        public InstallationPersistenceStore(LocalStore store,
            Installation defaultModel = null)
        {
            if (store is null)
                throw new ArgumentNullException(nameof(store));

            Store = store;
            // Supplies the fallback value for each key Read finds empty.
            DefaultModel = defaultModel ?? new Installation();
        }

        public Installation Read()
        {
            Optional<Version> programVersion = Store.Get(LocalOptions.Installation.ProgramVersion);
            // The ProgramVersion key feeds the model's LastKnownVersion, and Write stores
            // LastKnownVersion back under that same key.
            return new Installation(programVersion.HasValue ? programVersion.Value : DefaultModel.LastKnownVersion,
                Store.Get(LocalOptions.Installation.MachineTelemetryId).ValueOr(() => DefaultModel.MachineTelemetryId),
                Store.Get(LocalOptions.Installation.MachineId).ValueOr(() => DefaultModel.MachineId));
        }

        public void Write(Installation domain)
        {
            if (domain is null)
                throw new ArgumentNullException(nameof(domain));

            Store.Set(LocalOptions.Installation.ProgramVersion, domain.LastKnownVersion);
            Store.Set(LocalOptions.Installation.MachineTelemetryId, domain.MachineTelemetryId);
            Store.Set(LocalOptions.Installation.MachineId, domain.MachineId);
        }

        public void EnsureLatestProgramVersion(Version version)
        {
            // Only the version key changes, so both machine identifiers keep whatever value is
            // already stored.
            Store.Set(LocalOptions.Installation.ProgramVersion, version);
        }
    }
}
