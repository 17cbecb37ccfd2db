/*
 * Stores a CJA24 voucher: the domain invoice is copied into a new CJA24Invoice entity, which is
 * added, linked to its client, saved, and its key is written back to the command.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles AddCJA24VoucherCommands by using DbContext
    /// </summary>
    public sealed class DbContextAddCJA24VoucherCommandHandler :
        DbContextCommandHandler<AddCJA24VoucherCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            AddCJA24VoucherCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            if (command is null)
                throw new ArgumentNullException(nameof(command));

            if (options is null)
                throw new ArgumentNullException(nameof(options));
            
            CJA24Invoice dbVoucher = new CJA24Invoice();

            // Unlike the AO44 and private invoice handlers, mapping is a separate call on an
            // already created entity rather than a chained FromDomainModel.
            dbVoucher.SetDomainModel(command.Invoice);

            options.Context.Add(dbVoucher);

            options.Context.LinkClientToInvoice(command.Invoice, dbVoucher);

            await options.Context
                .SaveChangesAsync(ct)
                .ConfigureAwait(false);

            // Valid only after SaveChangesAsync has inserted the row.
            command.Invoice.Id.Value = dbVoucher.Id;
        }
    }
}
