using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, adds the given <see cref="IInvoice"/> to the repository.
    /// </summary>
    public interface IAddInvoiceCommand<out T>
        : IRepositoryCommand
        where T : IInvoice
    {
        /// <summary>
        /// Gets the instance to add to the repository.
        /// </summary>
        T Invoice { get; }
    }
}
