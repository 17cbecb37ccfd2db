namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, removes an invoice from the repository.
    /// </summary>
    public interface IRemoveInvoiceCommand
        : IRepositoryCommand
    {
        /// <summary>
        /// Gets the identifier of the item to remove from the repository.
        /// </summary>
        int Id { get; }
    }
}
