/*
 * Wraps a complete PrivateInvoice model that replaces a stored private invoice; it follows the
 * same pattern as the AO44, CJA24 and SF1034 update commands but takes its model type from the
 * Invoice.Private namespace.
 */
using System;

using ZALDERIX.Domain.Models.Invoice.Private;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, updates a persisted <see cref="PrivateInvoice"/> with this
    /// <see cref="Invoice"/>.
    /// </summary>
    public sealed class UpdatePrivateInvoiceCommand
        : IUpdateInvoiceCommand<PrivateInvoice>
    {
        /// <inheritdoc/>
        public PrivateInvoice Invoice { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdatePrivateInvoiceCommand"/> class.
        /// </summary>
        /// <param name="invoice">
        /// The instance to update in the persistence layer;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="invoice"/> is <c>null</c>.
        /// </exception>
        public UpdatePrivateInvoiceCommand(PrivateInvoice invoice)
        {
            // A null model throws ArgumentNullException; nothing inside the invoice is checked.
            Invoice = invoice ?? throw new ArgumentNullException(nameof(invoice));
        }
    }
}
