/*
 * Removes invoices and vouchers and updates their contents or payment details through the context
 * in the handler options. Every handler first rejects a null command or options, then makes its
 * change and saves it with its own SaveChangesAsync call. Removals and payment updates never load
 * the row; they build the concrete invoice type holding only the key. Content updates load the row
 * with SingleAsync, map the domain invoice onto it and relink its client before saving. All four
 * removals go through the shared Invoices set, whichever concrete type is built.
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
	public sealed class DbContextRemoveAO44InvoiceCommandHandler : DbContextCommandHandler<RemoveAO44InvoiceCommand>
	{
		public override async Task Execute(RemoveAO44InvoiceCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			// Both arguments are dereferenced below, so null is rejected up front with the
			// parameter's name.
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// An AO44Invoice holding only the key is enough to delete the row: EF Core marks it
			// Deleted and SaveChangesAsync throws if no row has that Id.
			var removeInvoice = new AO44Invoice { Id = command.Id };
			options.Context.Invoices.Remove(removeInvoice);

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextRemoveCJA24VoucherCommandHandler : DbContextCommandHandler<RemoveCJA24VoucherCommand>
	{
		public override async Task Execute(RemoveCJA24VoucherCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// Same key-only removal as above, built as a CJA24Invoice and passed through the
			// shared Invoices set.
			var removeInvoice = new CJA24Invoice { Id = command.Id };
			options.Context.Invoices.Remove(removeInvoice);

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextRemovePrivateInvoiceCommandHandler : DbContextCommandHandler<RemovePrivateInvoiceCommand>
	{
		public override async Task Execute(RemovePrivateInvoiceCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// Same key-only removal, built as a PrivateInvoice.
			var removeInvoice = new PrivateInvoice { Id = command.Id };
			options.Context.Invoices.Remove(removeInvoice);

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextRemoveSF1034VoucherCommandHandler : DbContextCommandHandler<RemoveSF1034VoucherCommand>
	{
		public override async Task Execute(RemoveSF1034VoucherCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// The SF1034 voucher command removes through an LA1034Invoice stub, as the other
			// removals do.
			var removeInvoice = new LA1034Invoice { Id = command.Id };
			options.Context.Invoices.Remove(removeInvoice);

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextUpdateAO44InvoiceCommandHandler : DbContextCommandHandler<UpdateAO44InvoiceCommand>
	{
		public override async Task Execute(UpdateAO44InvoiceCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// IncludePagePrices extends the query before the load, unlike the CJA24 and private
			// invoice updates; SingleAsync throws when no invoice has the command's Id, before
			// anything changes.
			var invoice = await options.Context.AO44Invoices
				.IncludePagePrices()
				.SingleAsync(i => i.Id == command.Invoice.Id.Value, ct)
				.ConfigureAwait(false);

			// Mapping onto the tracked entity comes before LinkClientToInvoice and the single
			// save, so the mapped values and the client link are written together.
			invoice.FromDomainModel(command.Invoice);

			//// GENERIC
			options.Context.LinkClientToInvoice(command.Invoice, invoice);

			//// GENERIC
			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextUpdateCJA24VoucherCommandHandler : DbContextCommandHandler<UpdateCJA24VoucherCommand>
	{
		public override async Task Execute(UpdateCJA24VoucherCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// Loaded without extra includes; SingleAsync throws if the Id is not found.
			var invoice = await options.Context.CJA24Invoices
				.SingleAsync(i => i.Id == command.Invoice.Id.Value, ct)
				.ConfigureAwait(false);

			// The CJA24 entity is mapped through SetDomainModel instead of FromDomainModel, then
			// linked and saved like the other updates.
			invoice.SetDomainModel(command.Invoice);

			//// GENERIC
			options.Context.LinkClientToInvoice(command.Invoice, invoice);

			//// GENERIC
			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextUpdateAO44InvoicePaymentCommandHandler : DbContextCommandHandler<UpdateAO44InvoicePaymentCommand>
	{
		public override async Task Execute(UpdateAO44InvoicePaymentCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// The invoice is never loaded; payment fields are set through the entry of a key-only
			// stub, and only check number, paid date and total paid are touched.
			var dbInvoice = new AO44Invoice { Id = command.InvoiceId };
			var entry = options.Context.Entry(dbInvoice);
			entry
				.Property(i => i.PaidByCheckNo)
				.Modify(command.CheckNumber);
			entry
				.Property(i => i.PaidDate)
				.Modify(command.Date);
			entry
				.Property(i => i.TotalPaid)
				.Modify((decimal)command.Amount);

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextUpdateCJA24VoucherPaymentCommandHandler : DbContextCommandHandler<UpdateCJA24VoucherPaymentCommand>
	{
		public override async Task Execute(UpdateCJA24VoucherPaymentCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// CJA24 payments carry no check number, so only the paid date and total paid are set.
			var dbInvoice = new CJA24Invoice { Id = command.InvoiceId };
			var entry = options.Context.Entry(dbInvoice);
			entry
				.Property(i => i.PaidDate)
				.Modify(command.Date);
			entry
				.Property(i => i.TotalPaid)
				.Modify((decimal)command.Amount);

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextUpdateSF1034VoucherPaymentCommandHandler : DbContextCommandHandler<UpdateSF1034VoucherPaymentCommand>
	{
		public override async Task Execute(UpdateSF1034VoucherPaymentCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// The SF1034 payment command writes to an LA1034Invoice stub and, like CJA24, sets no
			// check number.
			var dbInvoice = new LA1034Invoice { Id = command.InvoiceId };
			var entry = options.Context.Entry(dbInvoice);
			entry
				.Property(i => i.PaidDate)
				.Modify(command.Date);
			entry
				.Property(i => i.TotalPaid)
				.Modify((decimal)command.Amount);

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextUpdatePrivateInvoicePaymentCommandHandler : DbContextCommandHandler<UpdatePrivateInvoicePaymentCommand>
	{
		public override async Task Execute(UpdatePrivateInvoicePaymentCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// Private invoice payments set the same three fields as AO44 payments.
			var dbInvoice = new PrivateInvoice { Id = command.InvoiceId };
			var entry = options.Context.Entry(dbInvoice);
			entry
				.Property(i => i.PaidByCheckNo)
				.Modify(command.CheckNumber);
			entry
				.Property(i => i.PaidDate)
				.Modify(command.Date);
			entry
				.Property(i => i.TotalPaid)
				.Modify((decimal)command.Amount);

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextUpdatePrivateInvoiceCommandHandler : DbContextCommandHandler<UpdatePrivateInvoiceCommand>
	{
		public override async Task Execute(UpdatePrivateInvoiceCommand command, DbContextHandlerOptions options, CancellationToken ct)
		{
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (options == null)
				throw new ArgumentNullException(nameof(options));

			// Loaded without extra includes; SingleAsync throws when the Id is not found, before
			// any change is made.
			var invoice = await options.Context.PrivateInvoices
				.SingleAsync(i => i.Id == command.Invoice.Id.Value, ct)
				.ConfigureAwait(false);

			// Domain values are copied onto the tracked entity, then the client is linked and one
			// save writes both.
			invoice.FromDomainModel(command.Invoice);

			//// GENERIC
			options.Context.LinkClientToInvoice(command.Invoice, invoice);

			//// GENERIC
			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}
}
