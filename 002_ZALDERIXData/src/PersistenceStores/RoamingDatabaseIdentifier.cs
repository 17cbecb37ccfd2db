using System;

namespace ZALDERIX.Data.PersistenceStores
{
    /// <summary>Identifies one roaming database (the data file); kept in its roaming configuration and written into backups.</summary>
    public readonly record struct RoamingDatabaseIdentifier(string Value)
    {
        public static RoamingDatabaseIdentifier Create() => new RoamingDatabaseIdentifier(Guid.NewGuid().ToString("N"));

        /// <summary>The identifier held in <paramref name="value"/>, or null when it is not one.</summary>
        public static RoamingDatabaseIdentifier? TryGet(string value)
            => Guid.TryParseExact(value, "N", out _) ? new RoamingDatabaseIdentifier(value) : null;

        public override string ToString() => Value;
    }
}
