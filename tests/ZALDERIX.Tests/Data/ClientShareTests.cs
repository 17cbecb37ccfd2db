/*
 * Round-trips the client list between two databases through a client exchange stream. Each test
 * fills a source database from a shared temporary folder and has the share service write it into
 * an in-memory stream. The stream is then rewound and read by a second service bound to a target
 * database in the same folder. The read result and the target's rows are checked afterwards. The
 * second test stores a firm in the target before reading, to see whether an incoming client joins
 * it or gets a new firm.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using ZALDERIX.Data.ClientShare;
using Client = ZALDERIX.Data.Tables.Client;
using Firm = ZALDERIX.Data.Tables.Firm;

namespace ZALDERIX.Tests.Data
{
    public class ClientShareTests
    {
        [Fact]
        public async Task ClientsWrittenFromOneDatabaseAreReadIntoAnother()
        {
            using var folder = new DataFolder();
            var source = folder.Start("source.stdb");
            // Entities are added and saved inside their own context and disposed before the share
            // service opens the same database, so the service reads committed rows.
            using (var context = source.GetInstance())
            {
                // One firm object is shared by two clients and a third client has no firm, so the
                // stream must carry one shared firm and one client with no firm.
                var acme = new Firm { Name = "Acme", City = "Atlanta" };
                context.DbContext.Clients.Add(new Client { FirstName = "Ann", LastName = "Lee", Firm = acme });
                context.DbContext.Clients.Add(new Client { FirstName = "Cy", LastName = "Lee", Firm = acme });
                context.DbContext.Clients.Add(new Client { FirstName = "Bo", LastName = "Ray" });
                context.DbContext.SaveChanges();
            }
            using var stream = new MemoryStream();
            // The write leaves the stream positioned at its end; the next line rewinds it so the
            // reader starts from the first byte.
            var written = await new ClientShareService(source, NullLogger<ClientShareService>.Instance).WriteClientDatabaseToStream(stream);
            stream.Position = 0;

            // The target uses a different database file but the same local, roaming and
            // authorization files as the source, because both come from one DataFolder.
            var target = folder.Start("target.stdb");
            var read = await new ClientShareService(target, NullLogger<ClientShareService>.Instance).ReadClientExchangeFromStreamIntoDatabase(stream);

            // Both results are records compared whole, so a change in any count the write or read
            // reports fails these assertions.
            Assert.Equal(new WriteResult(1, 3), written);
            Assert.Equal(new SuccessfulReadResult(1, 3, 1, 3), read.SuccessfulResult);
            using var check = target.GetInstance();
            // Include loads the firm with the client; without it the Firm navigation would not be
            // filled here and reading City would fail.
            var ann = check.DbContext.Clients.Include(c => c.Firm).Single(c => c.FirstName == "Ann");
            Assert.Equal(("Lee", "Atlanta"), (ann.LastName, ann.Firm.City));
        }

        [Fact]
        public async Task ClientOfAFirmAlreadyStoredIsLinkedToThatFirm()
        {
            using var folder = new DataFolder();
            var source = folder.Start("source.stdb");
            using (var context = source.GetInstance())
            {
                // The firm carries only a name, the same name and no other values as the firm
                // stored in the target below.
                context.DbContext.Clients.Add(new Client { FirstName = "Ann", LastName = "Lee", Firm = new Firm { Name = "Brown & Co" } });
                context.DbContext.SaveChanges();
            }
            using var stream = new MemoryStream();
            await new ClientShareService(source, NullLogger<ClientShareService>.Instance).WriteClientDatabaseToStream(stream);
            stream.Position = 0;
            var target = folder.Start("target.stdb");
            int storedId;
            // The firm is saved before the read so it already holds a database id; storedId keeps
            // that id for comparison after this context is disposed.
            using (var context = target.GetInstance())
            {
                var stored = new Firm { Name = "Brown & Co" };
                context.DbContext.Firms.Add(stored);
                context.DbContext.SaveChanges();
                storedId = stored.Id;
            }

            var read = await new ClientShareService(target, NullLogger<ClientShareService>.Instance).ReadClientExchangeFromStreamIntoDatabase(stream);

            // The expected read result differs from the first test's, where no firm was stored
            // beforehand.
            Assert.Equal(new SuccessfulReadResult(1, 1, 0, 1), read.SuccessfulResult);
            using var check = target.GetInstance();
            // The client must point at the firm that was already stored, and the firm count
            // staying at one shows no second firm was created.
            Assert.Equal(storedId, check.DbContext.Clients.Single(c => c.FirstName == "Ann").FirmId);
            Assert.Equal(1, check.DbContext.Firms.Count());
        }
    }
}
