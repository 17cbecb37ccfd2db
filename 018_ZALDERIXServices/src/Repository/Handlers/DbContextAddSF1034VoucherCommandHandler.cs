/*
 * Stores an SF1034 voucher as an LA1034Invoice entity, links its client, saves, and writes the
 * generated key back to the command's invoice.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles AddSF1034VoucherCommands by using DbContext
    /// </summary>
    public sealed class DbContextAddSF1034VoucherCommandHandler :
        DbContextCommandHandler<AddSF1034VoucherCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            AddSF1034VoucherCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            if (command is null)
                throw new ArgumentNullException(nameof(command));

            if (options is null)
                throw new ArgumentNullException(nameof(options));
            
            // The static FromDomainModel takes a second argument, passed here as null; the entity
            // type is LA1034Invoice even though the command is for SF1034 vouchers.
            LA1034Invoice dbVoucher =
                LA1034Invoice.FromDomainModel(command.Invoice, null);

            options.Context.Add(dbVoucher);

            options.Context.LinkClientToInvoice(command.Invoice, dbVoucher);

            await options.Context
                .SaveChangesAsync(ct)
                .ConfigureAwait(false);

            // Available after the save has inserted the row.
            command.Invoice.Id.Value = dbVoucher.Id;
        }
    }
}
