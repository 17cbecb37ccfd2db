/*
 * Tests backup and restore through ImplBackupRestoreContext over a temporary DataFolder. Each test
 * starts the folder to get a builder, hands it to the backup context, and checks the outcome
 * through a fresh GetInstance. The cases are a round trip of a backup made here, a hand-built
 * format-3 archive with a data file and roaming settings, and archives that must be refused.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Data.LocalBackupRestore;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.Tables;
using V2 = ZALDERIX.Data.Settings.Roaming.V2;

namespace ZALDERIX.Tests.Data
{
    public class BackupRestoreTests
    {
        [Fact]
        public async Task RestoreBringsBackTheDataOfTheBackup()
        {
            using var folder = new DataFolder();
            var builder = folder.Start();
            var backups = new ImplBackupRestoreContext(new Version(5, 1), builder, NullLogger<ImplBackupRestoreContext>.Instance);
            // Each instance is disposed at the end of its block, so none is open while Create or
            // Restore runs.
            using (var context = builder.GetInstance())
            {
                context.DbContext.Firms.Add(new Firm { Name = "Acme" });
                context.DbContext.SaveChanges();
            }

            await backups.Create(folder.File("backup.stbackup"));
            using (var context = builder.GetInstance())
            {
                // With every firm removed, the Single() check below can pass only if Restore
                // brought the saved firm back.
                context.DbContext.Firms.RemoveRange(context.DbContext.Firms);
                context.DbContext.SaveChanges();
            }
            var info = await backups.Restore(folder.File("backup.stbackup"));

            // The context was built with version 5.1, yet the backup it wrote reports format
            // version 5.0, so the format version is kept apart from the version passed in.
            Assert.Equal(new Version(5, 0), info.Metadata.FormatVersion);
            using (var context = builder.GetInstance())
                Assert.Equal("Acme", context.DbContext.Firms.Single().Name);
        }

        [Fact]
        public async Task FormatThreeBackupBringsItsDatafileAndRoamingSettings()
        {
            using var folder = new DataFolder();
            var backups = new ImplBackupRestoreContext(new Version(5, 1), folder.Start(), NullLogger<ImplBackupRestoreContext>.Instance);
            // The old data file is built directly with Context and its migrations, outside the
            // builder.
            using (var old = new Context(folder.File("old.stdb")))
            {
                old.Database.Migrate();
                old.Firms.Add(new Firm { Name = "Old Firm" });
                old.SaveChanges();
            }
            new RoamingConfigurationV2EntityStore(folder.File("old.stdat2")).Write(new V2.RoamingRoot { TimeAttendance = new V2.TimeAttendance { DefaultCity = "Savannah" } });
            // Pooled SQLite connections can keep old.stdb open; clearing them releases the file
            // before CreateEntryFromFile copies it.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            // The archive is laid out by hand as this test expects format 3 to be: metadata saying
            // 3.0, the data file as datafile.stdb and the roaming settings as
            // roamingconfig.stdat2.
            using (var archive = ZipFile.Open(folder.File("v3.stbackup"), ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(archive.CreateEntry("BackupMetadata.xml").Open()))
                    writer.Write("<BackupMetadata><FormatVersion>3.0</FormatVersion></BackupMetadata>");
                archive.CreateEntryFromFile(folder.File("old.stdb"), "datafile.stdb");
                archive.CreateEntryFromFile(folder.File("old.stdat2"), "roamingconfig.stdat2");
            }

            await backups.Restore(folder.File("v3.stbackup"));

            // Starting the folder again opens the restored files afresh, so the asserts read what
            // Restore wrote.
            using var context = folder.Start().GetInstance();
            Assert.Equal("Old Firm", context.DbContext.Firms.Single().Name);
            Assert.Equal("Savannah", context.RoamingContext.TimeAttendance.Read().DefaultCity.Value);
        }

        [Fact]
        public async Task CorruptOrNewerBackupsAreRefused()
        {
            using var folder = new DataFolder();
            var backups = new ImplBackupRestoreContext(new Version(5, 1), folder.Start(), NullLogger<ImplBackupRestoreContext>.Instance);
            File.WriteAllText(folder.File("corrupt.stbackup"), "not a zip file");
            using (var archive = ZipFile.Open(folder.File("newer.stbackup"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("BackupMetadata.xml").Open()))
                writer.Write("<BackupMetadata><FormatVersion>9.0</FormatVersion></BackupMetadata>");

            // Text that is not a zip archive must give FileCorruptException, while a valid archive
            // claiming format 9.0, newer than the 5.1 this context was built with, must give
            // VersionException.
            await Assert.ThrowsAsync<FileCorruptException>(() => backups.Restore(folder.File("corrupt.stbackup")));
            await Assert.ThrowsAsync<VersionException>(() => backups.Restore(folder.File("newer.stbackup")));
        }
    }
}
