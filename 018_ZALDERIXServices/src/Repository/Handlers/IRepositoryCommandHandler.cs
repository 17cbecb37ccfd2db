using System.Threading;
using System.Threading.Tasks;

using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Non-generic interface for a command handler. This is implemented
    /// explicitly and calls the more-specifically typed
    /// <seealso cref="IRepositoryCommandHandler{TCommand, THandlerOptions}"/>.
    /// </summary>
    public interface IRepositoryCommandHandler
    {
        /// <summary>
        /// Executes the given <paramref name="command" /> on given
        /// <see cref="IHandlerOptions" />.
        /// </summary>
        /// <param name="command">The command to execute on the given context.</param>
        /// <param name="options">The target context on which to perform the command.</param>
        /// <param name="ct">The cancellation token for the asynchronous operation.</param>
        /// <returns>The task to await.</returns>
        Task Execute(IRepositoryCommand command, IHandlerOptions options, CancellationToken ct);
    }

    /// <summary>
    /// Defines a type that can handle remote
    /// <see cref="IRepositoryCommand" /> queries generically.
    /// </summary>
    /// <typeparam name="TCommand">
    /// The type of <see cref="IRepositoryCommand" /> this instance handles.
    /// </typeparam>
    /// <typeparam name="THandlerOptions">
    /// The type of the <see cref="IHandlerOptions" /> this instance operates on.
    /// </typeparam>
    public interface IRepositoryCommandHandler<TCommand, THandlerOptions> : IRepositoryCommandHandler
        where TCommand : IRepositoryCommand
        where THandlerOptions : IHandlerOptions
    {
        /// <summary>
        /// Executes the given <typeparamref name="TCommand" /> on given
        /// <see cref="IHandlerOptions" />.
        /// </summary>
        /// <param name="command">The command to execute on the given context.</param>
        /// <param name="options">The target context on which to perform the command.</param>
        /// <param name="ct">The cancellation token for the asynchronous operation.</param>
        /// <returns>The task to await.</returns>
        Task Execute(TCommand command, THandlerOptions options, CancellationToken ct);
    }
}
