/*
 * Maps an AO44 invoice from the command to a database entity, adds it, links its client by key,
 * saves, and copies the new row's key back onto the domain invoice.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles AddAO44InvoiceCommands by using DbContext
    /// </summary>
    public sealed class DbContextAddAO44InvoiceCommandHandler :
        DbContextCommandHandler<AddAO44InvoiceCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            AddAO44InvoiceCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            if (options is null)
                throw new ArgumentNullException(nameof(options));
            if (command is null)
                throw new ArgumentNullException(nameof(command));

            AO44Invoice dbInvoice =
                new AO44Invoice().FromDomainModel(command.Invoice);

            options.Context.Add(
                dbInvoice);

            // Runs after Add so the client stub is not swept into Add's graph and inserted as a
            // new row; the helper attaches it as Unchanged instead.
            options.Context.LinkClientToInvoice(
                command.Invoice,
                dbInvoice);

            await options.Context
                .SaveChangesAsync(ct)
                .ConfigureAwait(false);

            // Read only after the save, once the inserted row's key is on the entity.
            command.Invoice.Id.Value = dbInvoice.Id;
        }
    }
}
