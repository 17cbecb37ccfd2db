/*
 * Defines one remove command per invoice form, each carrying only the integer key that
 * IRemoveInvoiceCommand requires. The four classes have the same shape. They are separate types
 * because a bare Id does not say whether it names an AO44, CJA24, SF1034 or private invoice, so
 * the command type is what tells which kind the key belongs to.
 */
namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, removes a <see cref="AO44Invoice"/>.
    /// </summary>
    public sealed class RemoveAO44InvoiceCommand
        : IRemoveInvoiceCommand
    {
        /// <inheritdoc/>
        public int Id { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveAO44InvoiceCommand"/> class.
        /// </summary>
        /// <param name="id">The <see cref="AO44Invoice"/> identifier to remove.</param>
        public RemoveAO44InvoiceCommand(int id)
        {
            // Any integer is accepted; no range or existence check is made at construction.
            Id = id;
        }
    }

    /// <summary>
    /// Upon execution, removes a <see cref="CJA24Voucher"/>.
    /// </summary>
    public sealed class RemoveCJA24VoucherCommand
        : IRemoveInvoiceCommand
    {
        /// <inheritdoc/>
        public int Id { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveCJA24VoucherCommand"/> class.
        /// </summary>
        /// <param name="id">The <see cref="CJA24Voucher"/> identifier to remove.</param>
        public RemoveCJA24VoucherCommand(int id)
        {
            // Stored unchecked like the AO44 key; zero and negative values pass.
            Id = id;
        }
    }

    /// <summary>
    /// Upon execution, removes a <see cref="SF1034Voucher"/>.
    /// </summary>
    public sealed class RemoveSF1034VoucherCommand
        : IRemoveInvoiceCommand
    {
        /// <inheritdoc/>
        public int Id { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveSF1034VoucherCommand"/> class.
        /// </summary>
        /// <param name="id">The <see cref="SF1034Voucher"/> identifier to remove.</param>
        public RemoveSF1034VoucherCommand(int id)
        {
            // Stored unchecked; only the command type marks this key as an SF1034 voucher.
            Id = id;
        }
    }

    /// <summary>
    /// Upon execution, removes a <see cref="PrivateInvoice"/>.
    /// </summary>
    public sealed class RemovePrivateInvoiceCommand
        : IRemoveInvoiceCommand
    {
        /// <inheritdoc/>
        public int Id { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemovePrivateInvoiceCommand"/> class.
        /// </summary>
        /// <param name="id">The <see cref="PrivateInvoice"/> identifier to remove.</param>
        public RemovePrivateInvoiceCommand(int id)
        {
            // Stored unchecked; only the command type marks this key as a private invoice.
            Id = id;
        }
    }
}
