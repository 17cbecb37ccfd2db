using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging.Abstractions;
using ZALDERIX.Data.LocalBackupRestore;
using ZALDERIX.Data.Tables;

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
            using (var context = builder.GetInstance())
            {
                context.DbContext.Firms.Add(new Firm { Name = "Acme" });
                context.DbContext.SaveChanges();
            }

            await backups.Create(folder.File("backup.stbackup"));
            using (var context = builder.GetInstance())
            {
                context.DbContext.Firms.RemoveRange(context.DbContext.Firms);
                context.DbContext.SaveChanges();
            }
            var info = await backups.Restore(folder.File("backup.stbackup"));

            Assert.Equal(new Version(5, 0), info.Metadata.FormatVersion);
            using (var context = builder.GetInstance())
                Assert.Equal("Acme", context.DbContext.Firms.Single().Name);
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

            await Assert.ThrowsAsync<FileCorruptException>(() => backups.Restore(folder.File("corrupt.stbackup")));
            await Assert.ThrowsAsync<VersionException>(() => backups.Restore(folder.File("newer.stbackup")));
        }
    }
}
