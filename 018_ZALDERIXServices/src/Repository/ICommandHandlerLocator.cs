using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Repository.Handlers;

namespace ZALDERIX.Services.Repository
{
    /// <summary>
    /// Provides methods to retrieve an <see cref="IRepositoryCommandHandler"/>.
    /// </summary>
    public interface ICommandHandlerLocator
    {
        /// <summary>
        /// Retrieves an <see cref="IRepositoryCommandHandler{T, TOptions}"/> that
        /// can handle the given <see cref="IRepositoryCommand"/> on a
        /// <see cref="DbContextHandlerOptions"/>.
        /// </summary>
        /// <param name="command">The command to retrieve.</param>
        /// <returns>The matched <see cref="IRepositoryCommandHandler{T, TOptions}"/> instance.</returns>
        IRepositoryCommandHandler GetDbContextHandler(IRepositoryCommand command);

        /// <summary>
        /// Retrieves an <see cref="IRepositoryCommandHandler{T, TOptions}"/> that
        /// can handle the given <see cref="IRepositoryCommand"/> on a
        /// <see cref="LocalHandlerOptions"/>.
        /// </summary>
        /// <param name="command">The command to retrieve.</param>
        /// <returns>The matched <see cref="IRepositoryCommandHandler{T, TOptions}"/> instance.</returns>
        IRepositoryCommandHandler GetLocalContextHandler(IRepositoryCommand command);
    }
}
