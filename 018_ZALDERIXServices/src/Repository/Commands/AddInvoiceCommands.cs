/*
 * Defines one add command per invoice form: AO44, CJA24, SF1034 and private. Each implements
 * IAddInvoiceCommand<T> with its own concrete invoice type, so every form's command is a distinct
 * type that a handler can be written for. Code that knows only IInvoice can still read Invoice
 * through the covariant out T. Every constructor rejects null and stores the model as given, with
 * no check of identifiers or content.
 */
using System;

using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, writes a new <see cref="AO44Invoice"/>.
    /// </summary>
    public sealed class AddAO44InvoiceCommand
        : IAddInvoiceCommand<AO44Invoice>
    {
        /// <inheritdoc/>
        public AO44Invoice Invoice { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddAO44InvoiceCommand"/> class.
        /// </summary>
        /// <param name="invoice">
        /// The AO44 instance to add;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="invoice"/> is <c>null</c>.</exception>
        public AddAO44InvoiceCommand(AO44Invoice invoice)
        {
            // A null AO44 model throws ArgumentNullException before the command exists, so
            // handlers of this command can read Invoice without a null check.
            Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
        }
    }

    /// <summary>
    /// Upon execution, writes a new <see cref="CJA24Voucher"/>.
    /// </summary>
    public sealed class AddCJA24VoucherCommand
        : IAddInvoiceCommand<CJA24Voucher>
    {
        /// <inheritdoc/>
        public CJA24Voucher Invoice { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddCJA24VoucherCommand"/> class.
        /// </summary>
        /// <param name="invoice">
        /// The CJA24 instance to add;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="invoice"/> is <c>null</c>.</exception>
        public AddCJA24VoucherCommand(CJA24Voucher invoice)
        {
            // Same null guard as the AO44 command; the CJA24 voucher is stored as given, with no
            // check on its identifier or contents.
            Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
        }
    }

    /// <summary>
    /// Upon execution, writes a new <see cref="SF1034Voucher"/>.
    /// </summary>
    public sealed class AddSF1034VoucherCommand
        : IAddInvoiceCommand<SF1034Voucher>
    {
        /// <inheritdoc/>
        public SF1034Voucher Invoice { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSF1034VoucherCommand"/> class.
        /// </summary>
        /// <param name="invoice">
        /// The SF1034 instance to add;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="invoice"/> is <c>null</c>.</exception>
        public AddSF1034VoucherCommand(SF1034Voucher invoice)
        {
            // Same null guard; the SF1034Voucher stored here is the same model type that
            // DbContextUpdateSF1034VoucherCommandHandler maps onto an LA1034Invoice row, though
            // that handler takes the update command instead.
            Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
        }
    }

    /// <summary>
    /// Upon execution, writes a new <see cref="PrivateInvoice"/>.
    /// </summary>
    public sealed class AddPrivateInvoiceCommand
        : IAddInvoiceCommand<PrivateInvoice>
    {
        /// <inheritdoc/>
        public PrivateInvoice Invoice { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddPrivateInvoiceCommand"/> class.
        /// </summary>
        /// <param name="invoice">
        /// The private instance to add;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="invoice"/> is <c>null</c>.</exception>
        public AddPrivateInvoiceCommand(PrivateInvoice invoice)
        {
            // Same null guard; PrivateInvoice comes from the Invoice.Private namespace rather than
            // the one the other three forms use, which is why both namespaces are imported.
            Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
        }
    }
}
