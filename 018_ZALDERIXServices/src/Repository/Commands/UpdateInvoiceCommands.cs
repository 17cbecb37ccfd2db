/*
 * Defines update commands for the AO44, CJA24 and SF1034 forms. Each wraps the complete
 * replacement model through IUpdateInvoiceCommand<T>, so a handler reads every value from Invoice.
 * As DbContextUpdateSF1034VoucherCommandHandler does, a handler finds the stored row by the
 * model's identifier. The private invoice update command has the same shape but is declared
 * separately.
 */
using System;

using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, updates a persisted <see cref="AO44Invoice"/> with this
    /// <see cref="Invoice"/>.
    /// </summary>
    public sealed class UpdateAO44InvoiceCommand
        : IUpdateInvoiceCommand<AO44Invoice>
    {
        /// <inheritdoc/>
        public AO44Invoice Invoice { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateAO44InvoiceCommand"/> class.
        /// </summary>
        /// <param name="invoice">
        /// The instance to update in the persistence layer;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="invoice"/> is <c>null</c>.
        /// </exception>
        public UpdateAO44InvoiceCommand(AO44Invoice invoice)
        {
            // A null model throws ArgumentNullException; otherwise the model is stored as given,
            // with no check of its identifier or contents.
            Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
        }
    }

    /// <summary>
    /// Upon execution, updates a persisted <see cref="CJA24Voucher"/> with this
    /// <see cref="Invoice"/>.
    /// </summary>
    public sealed class UpdateCJA24VoucherCommand
        : IUpdateInvoiceCommand<CJA24Voucher>
    {
        /// <inheritdoc/>
        public CJA24Voucher Invoice { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateCJA24VoucherCommand"/> class.
        /// </summary>
        /// <param name="invoice">
        /// The instance to update in the persistence layer;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="invoice"/> is <c>null</c>.
        /// </exception>
        public UpdateCJA24VoucherCommand(CJA24Voucher invoice)
        {
            // Same null guard as the AO44 command; the CJA24 voucher is stored without any check
            // of its fields.
            Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
        }
    }

    /// <summary>
    /// Upon execution, updates a persisted <see cref="SF1034Voucher"/> with this
    /// <see cref="Invoice"/>.
    /// </summary>
    public sealed class UpdateSF1034VoucherCommand
        : IUpdateInvoiceCommand<SF1034Voucher>
    {
        /// <inheritdoc/>
        public SF1034Voucher Invoice { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateSF1034VoucherCommand"/> class.
        /// </summary>
        /// <param name="invoice">
        /// The instance to update in the persistence layer;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="invoice"/> is <c>null</c>.
        /// </exception>
        public UpdateSF1034VoucherCommand(SF1034Voucher invoice)
        {
            // Same null guard; DbContextUpdateSF1034VoucherCommandHandler later reads
            // Invoice.Id.Value from this model to find the row, so the model needs an identifier
            // by then.
            Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
        }
    }
}
