/*
 * Exports every stored client and firm as a versioned JSON exchange document, and imports such a
 * document by adding its clients and linking each to a firm. Both directions do their database
 * work under an exclusive session lock from the context builder. They share one set of serializer
 * options. Export reads without tracking, stamps the document with a fresh identifier and the
 * installation's machine identifier, then serializes after the lock is released. Import
 * deserializes and checks the version before taking the lock, and reports failures through a
 * ReadResult carrying a failure kind rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.ClientShare
{
    public sealed class ClientShareService
    {
        private readonly DataContextBuilder _contextBuilder;
        private readonly ILogger _logger;
        private readonly JsonSerializerOptions _serializerOptions;

        public ClientShareService(DataContextBuilder contextBuilder, ILogger<ClientShareService> logger)
        {
            _contextBuilder = contextBuilder;
            _logger = logger;

            _serializerOptions = new JsonSerializerOptions(JsonSerializerDefaults.General);
            // The same options serve reading and writing, so registering the identifier converter
            // here lets ClientExchangeIdentifier values round-trip.
            _serializerOptions.Converters.Add(new ClientExchangeIdentifierJsonConverter());
        }

        public async Task<WriteResult> WriteClientDatabaseToStream(Stream outStream, CancellationToken ct = default)
        {
            if (!outStream.CanWrite)
                throw new ArgumentException("Stream must be writable.", nameof(outStream));

            Client[] clients;
            Firm[] firms;
            InstallationMachineIdentifier machineId;
            // The queries and the installation read happen inside the lock; serialization runs
            // after the using block, so the lock is not held while the stream is written.
            using (var contextAccessor = _contextBuilder.GetExclusiveSessionLockInstance())
            {
                clients = await contextAccessor.DbContext.Clients
                    .AsNoTracking()
                    .Select(c => new Client(c.Id, c.FirmId, c.FirstName, c.MiddleInitial, c.LastName, c.PrivatePhone, c.PrivateFax, c.PrivateEmail, c.AsstName, c.AsstPhone, c.AsstEmail))
                    .ToArrayAsync(ct)
                    .ConfigureAwait(false);

                firms = await contextAccessor.DbContext.Firms
                    .AsNoTracking()
                    .Select(f => new Firm(f.Id, f.Name, f.Address1, f.Address2, f.City, f.State, f.Zip, f.Phone, f.Fax, f.Email))
                    .ToArrayAsync(ct)
                    .ConfigureAwait(false);

                machineId = contextAccessor.LocalContext.Installation.Read().MachineId;
            }

            // The import accepts only version 1, so this value and that check must change
            // together.
            var currentModelVersion = 1;
            var model = new ElberaClientExchange(currentModelVersion, ClientExchangeIdentifier.Create(), machineId, firms, clients);
            // Counts come straight from the arrays read, e.g. 3 firms and 10 clients give
            // WriteResult(3, 10).
            var written = new WriteResult(firms.Length, clients.Length);
            await JsonSerializer.SerializeAsync(outStream, model, _serializerOptions, ct).ConfigureAwait(false);

            _logger.LogInformation("Wrote {firms} firm(s), {clients} client(s) from database to stream.", written.FirmsWritten, written.ClientsWritten);
            return written;
        }

        public async Task<ReadResult> ReadClientExchangeFromStreamIntoDatabase(Stream inStream, CancellationToken ct = default)
        {
            ElberaClientExchange? model;
            try
            {
                // JsonException maps to CorruptFile; any other exception, including cancellation,
                // is caught below and maps to IOError.
                model = await JsonSerializer.DeserializeAsync<ElberaClientExchange>(inStream, _serializerOptions, ct);
            }
            catch (JsonException jex)
            {
                _logger.LogWarning(jex, "Could not deserialize client exchange file.");
                return new ReadResult(FailedReadResult.CorruptFile, null);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Could not read client exchange file.");
                return new ReadResult(FailedReadResult.IOError, null);
            }

            // A document that is just the JSON literal null deserializes to null and is treated as
            // corrupt.
            if (model == null)
            {
                _logger.LogInformation("Client exchange file is null.");
                return new ReadResult(FailedReadResult.CorruptFile, null);
            }

            if (model.Version != 1)
            {
                _logger.LogInformation("Client exchange file has an unsupported version number {version}.", model.Version);
                return new ReadResult(FailedReadResult.WrongVersion, null);
            }

            ReadResult readResult;
            List<Tables.Client> clientsToAdd;
            using (var contextAccessor = _contextBuilder.GetExclusiveSessionLockInstance())
            {
                var existingFirms = await contextAccessor.DbContext.Firms
                    .AsNoTracking()
                    .Select(f => new { f.Name, f.Id })
                    .ToListAsync(ct)
                    .ConfigureAwait(false);

                // Firms are matched to stored ones by exact name only, so a firm whose name
                // already exists is neither added nor updated.
                var firmsToAdd = model.Firms
                    .Where(f => !existingFirms.Any(e => e.Name == f.Name))
                    .Select(f => (Key: f.Key, Value: new Tables.Firm()
                    {
                        Name = f.Name,
                        Address1 = f.Address1,
                        Address2 = f.Address2,
                        City = f.City,
                        State = f.State,
                        Zip = f.Zip,
                        Phone = f.Phone,
                        Fax = f.Fax,
                        Email = f.Email,
                    }))
                    .ToList();

                // For each firm in the file, this pairs its key with the stored Id when the name
                // exists, or null when it does not.
                var storedFirmIds = model.Firms
                    .Select(f => (Key: f.Key, Id: existingFirms.FirstOrDefault(e => e.Name == f.Name)?.Id))
                    .ToList();

                // A missing key yields a default tuple, so each lookup gives null. E.g. if the
                // client's firm "Acme" is stored with Id 7, Firm is null and FirmId is 7. If
                // "Acme" is new, Firm is the new entity and FirmId is null.
                clientsToAdd = model.Clients.Select(c => new Tables.Client()
                        {
                            FirstName = c.FirstName,
                            MiddleInitial = c.MiddleInitial,
                            LastName = c.LastName,
                            PrivatePhone = c.PrivatePhone,
                            PrivateFax = c.PrivateFax,
                            PrivateEmail = c.PrivateEmail,
                            AsstName = c.AssistantName,
                            AsstPhone = c.AssistantPhone,
                            AsstEmail = c.AssistantEmail,
                            Firm = firmsToAdd.FirstOrDefault(f => f.Key == c.FirmKey).Value,
                            FirmId = storedFirmIds.FirstOrDefault(f => f.Key == c.FirmKey).Id,
                        }
                    ).ToList();

                // Firms added counts distinct non-null new firms referenced by clients, computed
                // before saving.
                readResult = new ReadResult(null, new SuccessfulReadResult(model.Firms.Length, model.Clients.Length, clientsToAdd.Select(c => c.Firm).Where(f => f != null).Distinct().Count(), clientsToAdd.Count));

                // Adding the clients also adds the new Firm entities they reference, so a new firm
                // that no client references is never saved.
                contextAccessor.DbContext.Clients.AddRange(clientsToAdd);
                await contextAccessor.DbContext.SaveChangesAsync(ct).ConfigureAwait(false);
            }

            return readResult;
        }
    }
}
