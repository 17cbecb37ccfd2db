/*
 * Builds the program's data layer over a fresh temporary folder for each test and deletes it again
 * on dispose. The folder path is unique per instance, and File maps a bare name into it, so every
 * store and database lives only there. Start wires the database, local store, authorization store
 * and both legacy migration plans to fixed file names. It then migrates the local store and the
 * main database and opens the roaming session before handing the builder back. Tests that need
 * legacy files must write them before calling Start, because migration reads them there. Dispose
 * first releases pooled SQLite connections and then removes the folder with everything in it.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging.Abstractions;
using Stenaura.Licensing;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Data.PersistenceStores.Roaming;
using ZALDERIX.Domain.Models.UserProfile;

namespace ZALDERIX.Tests.Data
{
    /// <summary>The program's data files in a temporary folder, joined as Program.ConfigureServices joins them.</summary>
    public sealed class DataFolder : IDisposable
    {
        /// <summary>
        /// A new GUID in compact form goes into the folder name, so tests running side by side
        /// never share files.
        /// </summary>
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zalderix-tests-" + Guid.NewGuid().ToString("N"));

        public DataFolder() => Directory.CreateDirectory(Path);

        /// <summary>
        /// Only joins the name to the folder path; nothing is created until a store writes to it.
        /// </summary>
        public string File(string name) => System.IO.Path.Combine(Path, name);

        /// <summary>
        /// Each call makes a new store object over the same auth.dat file, so a profile committed
        /// through one instance can be read back through another. The profile passed here is the
        /// one the store hands out when no valid stored profile exists.
        /// </summary>
        public AuthorizationProfileV1PersistenceStore AuthStore() =>
            new AuthorizationProfileV1PersistenceStore(File("auth.dat"), new AuthorizationProfile("Evaluation User", string.Empty, string.Empty, "Example Business", null, null, true, LicenseRole.Federal));

        /// <summary>A builder over this folder's files, started as the program starts it: local store, exclusive migration, roaming session.</summary>
        public DataContextBuilder Start(string database = "data.stdb")
        {
            // The main database file is chosen by the caller, while the local store, authorization
            // and legacy settings files keep fixed names, so two databases started from one folder
            // share those files.
            var builder = new DataContextBuilder(
                new DataContextOptions(
                    File(database),
                    File("local.stdb"),
                    AuthStore(),
                    new LegacyLocalEntityMigrationPlan(new LocalConfigurationV1EntityStore(File("local.v1.xml")), new LocalConfigurationV2EntityStore(File("local.v2.xml"))),
                    new LegacyRoamingEntityMigrationPlan(new UserInformationV1EntityStore(File("userconfig.dat")), new RoamingConfigurationV2EntityStore(File("roaming.v2.dat")))),
                NullLogger<DataContextBuilder>.Instance,
                NullLoggerFactory.Instance);

            // The local store is migrated through a local-only instance, and that instance is
            // disposed before the exclusive instance migrates the main database.
            using (var local = builder.GetLocalOnlyInstance())
                local.EnsureLocalContextMigrated();
            // Migration runs under the exclusive session lock instance, and that instance is
            // disposed before the roaming session is connected.
            using (var exclusive = builder.GetExclusiveSessionLockInstance())
                exclusive.EnsureMigrated();
            // The roaming session is connected last, after both migrations, so GetInstance on the
            // returned builder can reach roaming settings.
            builder.ConnectRoamingSession();
            return builder;
        }

        public void Dispose()
        {
            // Pooled SQLite connections keep the database files open; clearing the pools first
            // lets the recursive delete remove them.
            SqliteConnection.ClearAllPools();
            Directory.Delete(Path, recursive: true);
        }
    }
}
