/*
 * Supplies the base classes every command handler derives from. A subclass implements one strongly
 * typed Execute, and the non-generic interface method casts the loosely typed command and options
 * to the subclass's types and forwards the call. DbContextCommandHandler and LocalCommandHandler
 * fix the options type, so each concrete handler names only its command type.
 */
using System.Threading;
using System.Threading.Tasks;

using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <inheritdoc cref="IRepositoryCommandHandler{TCommand, THandlerOptions}" />
    public abstract class RepositoryCommandHandler<TCommand, THandlerOptions>
        : IRepositoryCommandHandler<TCommand, THandlerOptions>
        where TCommand : IRepositoryCommand
        where THandlerOptions : IHandlerOptions
    {
        /// <inheritdoc/>
        public abstract Task Execute(TCommand command, THandlerOptions options, CancellationToken ct);

        /// <summary>
        /// Explicit, so callers holding only IRepositoryCommandHandler reach the typed overload; a
        /// command or options object of the wrong type throws InvalidCastException here rather than
        /// inside the handler.
        /// </summary>
        Task IRepositoryCommandHandler.Execute(IRepositoryCommand command, IHandlerOptions options, CancellationToken ct)
            => Execute((TCommand)command, (THandlerOptions)options, ct);
    }

    /// <summary>
    /// Provides a type parameter for a command that will be executed
    /// by an abstractly-implemented <see cref="DbContextHandlerOptions"/>.
    /// </summary>
    /// <typeparam name="TCommand">
    /// The command type that will be executed.
    /// </typeparam>
    public abstract class DbContextCommandHandler<TCommand> : RepositoryCommandHandler<TCommand, DbContextHandlerOptions>
        where TCommand : IRepositoryCommand
    {
    }

    /// <summary>
    /// Provides a type parameter for a command that will be executed
    /// by an abstractly-implemented <see cref="LocalHandlerOptions"/>.
    /// </summary>
    /// <typeparam name="TCommand">
    /// The command type that will be executed.
    /// </typeparam>
    public abstract class LocalCommandHandler<TCommand> : RepositoryCommandHandler<TCommand, LocalHandlerOptions>
        where TCommand : IRepositoryCommand
    {
    }
}
