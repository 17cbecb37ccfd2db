using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, updates a persisted <see cref="IInvoice"/> with a
    /// given <see cref="Invoice"/>.
    /// </summary>
    public interface IUpdateInvoiceCommand<out T>
        : IRepositoryCommand
        where T : IInvoice
    {
        /// <summary>
        /// Gets the instance to update in the repository.
        /// </summary>
        T Invoice { get; }
    }
}
