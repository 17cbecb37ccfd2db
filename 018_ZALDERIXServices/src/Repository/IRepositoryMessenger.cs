using System;
using System.Threading;
using System.Threading.Tasks;

using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository
{
    /// <summary>
    /// Provides a way of pushing commands to, and subscribing to commands for, the local repository.
    /// </summary>
    public interface IRepositoryMessenger : IDisposable
    {
        /// <summary>
        /// The observable representing commands.
        /// </summary>
        IObservable<ContextCommand> Commands { get; }

        /// <summary>
        /// Pushes the given commands to the local repository.
        /// </summary>
        /// <typeparam name="T">The command type.</typeparam>
        /// <param name="ct">
        /// The cancellation token for the asynchronous operation.
        /// </param>
        /// <param name="commands">The commands to wrap and push to the database.</param>
        /// <returns>The task to await.</returns>
        Task Push<T>(CancellationToken ct, System.Collections.Generic.IEnumerable<ContextCommand<T>> commands)
            where T : class, IRepositoryCommand;
    }
}
