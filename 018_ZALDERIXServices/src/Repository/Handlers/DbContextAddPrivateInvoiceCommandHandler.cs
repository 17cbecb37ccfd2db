/*
 * Saves a private invoice: builds the entity from the command's invoice, adds it, links the client
 * by key, saves, and puts the generated key back on the domain invoice.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles AddPrivateInvoiceCommands by using DbContext
    /// </summary>
    public sealed class DbContextAddPrivateInvoiceCommandHandler :
        DbContextCommandHandler<AddPrivateInvoiceCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            AddPrivateInvoiceCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            if (command is null)
                throw new ArgumentNullException(nameof(command));

            if (options is null)
                throw new ArgumentNullException(nameof(options));
            
            PrivateInvoice dbInvoice =
                new PrivateInvoice().FromDomainModel(command.Invoice);

            options.Context.Add(dbInvoice);

            // Must follow Add: a client stub set before Add would be marked Added and inserted,
            // while here it is attached as Unchanged.
            options.Context.LinkClientToInvoice(command.Invoice, dbInvoice);

            await options.Context
                .SaveChangesAsync(ct)
                .ConfigureAwait(false);

            // Only set once the row is inserted.
            command.Invoice.Id.Value = dbInvoice.Id;
        }
    }
}
