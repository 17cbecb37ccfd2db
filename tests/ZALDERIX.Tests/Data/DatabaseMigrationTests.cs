/*
 * Checks that a freshly created database comes out of DataFolder.Start fully migrated with its
 * seed data, and that rows get creation and modification timestamps. The first test reads the
 * seeded transcript rate groups and hearing types. The second saves, changes and then overwrites a
 * firm with raw SQL before reading it back without tracked state.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data.Tables;

namespace ZALDERIX.Tests.Data
{
    public class DatabaseMigrationTests
    {
        [Fact]
        public void FreshDatabaseMigratesAndHoldsTheSeededRates()
        {
            using var folder = new DataFolder();
            using var context = folder.Start().GetInstance();
            var db = context.DbContext;

            // An empty pending list means Start applied every migration the context knows of.
            Assert.Empty(db.Database.GetPendingMigrations());
            var groups = db.TranscriptRateGroups.Include(g => g.TranscriptRates).ToList();
            Assert.Equal(3, groups.Count);
            // Each seeded rate must read as a federal rate with a positive 30-day original price,
            // across all three groups.
            Assert.All(groups.SelectMany(g => g.TranscriptRates), r => Assert.True(r.TryReadFederal1().Rate30DayOriginal > 0));
            Assert.Contains(db.HearingTypes, h => h.Hearing == "Sentencing");
        }

        [Fact]
        public void NewAndChangedRowsGetTheirTimestamps()
        {
            using var folder = new DataFolder();
            using var context = folder.Start().GetInstance();
            var db = context.DbContext;

            var added = new Firm { Name = "Acme" };
            db.Firms.Add(added);
            db.SaveChanges();
            added.City = "Atlanta";
            db.SaveChanges();
            // Raw SQL bypasses Entity Framework, so any timestamp change on this update comes from
            // the database itself. It writes a modification time earlier than any creation year
            // the next assertions accept.
            db.Database.ExecuteSqlRaw("UPDATE \"Firms\" SET \"ModificationTimestamp\" = '2000-01-01 00:00:00', \"Name\" = 'Acme Inc.'");
            // Clearing the change tracker makes the following query load the row from the database
            // instead of returning the tracked object with its in-memory values.
            db.ChangeTracker.Clear();

            var firm = db.Firms.Single();
            Assert.True(firm.CreationTimestamp.Year > 2000);
            // This holds only if the stored modification time is no longer the old value written
            // above, since the creation year is later than that value.
            Assert.True(firm.ModificationTimestamp >= firm.CreationTimestamp);
        }
    }
}
