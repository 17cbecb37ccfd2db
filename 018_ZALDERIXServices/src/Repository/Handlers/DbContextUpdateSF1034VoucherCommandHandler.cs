/*
 * Persists edits to an SF1034 voucher in four steps. It loads the matching tracked LA1034Invoice
 * row together with its page prices, copies the domain model's values onto that row, links the
 * client, and saves once. The row must already exist. Loading comes first so that the copied
 * values land on an entity the context tracks, which SaveChangesAsync then writes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using ZALDERIX.Data;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Added to context upon request, writes the given <see cref="SF1034Voucher"/>
    /// model to the <see cref="LA1034Invoice"/> properties, overwriting the
    /// existing content.
    /// </summary>
    public sealed class DbContextUpdateSF1034VoucherCommandHandler
        : DbContextCommandHandler<UpdateSF1034VoucherCommand>
    {
        /// <inheritdoc/>
        public override async Task Execute(
            UpdateSF1034VoucherCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            if (command == null) { throw new ArgumentNullException(nameof(command)); }
            if (options == null) { throw new ArgumentNullException(nameof(options)); }

            // SingleAsync throws InvalidOperationException when no row, or more than one row, has
            // the model's identifier, so nothing is saved for an unknown voucher.
            var invoice = await options.Context
                .LA1034Invoices
                .IncludePagePrices()
                .SingleAsync(i => i.Id == command.Invoice.Id.Value, ct)
                .ConfigureAwait(false);

            LA1034Invoice.FromDomainModel(command.Invoice, invoice);
            options.Context.LinkClientToInvoice(command.Invoice, invoice);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
        }
    }
}
