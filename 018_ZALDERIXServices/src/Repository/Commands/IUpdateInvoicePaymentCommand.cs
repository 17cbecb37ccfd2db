namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Base type for commands that update a matching invoice.
    /// </summary>
    public interface IUpdateInvoicePaymentCommand
        : IRepositoryCommand
    {
        /// <summary>
        /// The invoice identifier passed to the constructor.
        /// </summary>
        int InvoiceId { get; }
    }
}
