/*
 * Wraps the local-only settings context that LocalCommandHandler implementations write to, such as
 * the backup and time attendance option stores; it is fixed at construction and never null
 * afterwards.
 */
using System;

using ZALDERIX.Data;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Container for options included in a push to
    /// <see cref="LocalCommandHandler{T}"/> instances.
    /// </summary>
    public sealed class LocalHandlerOptions : IHandlerOptions
    {
        /// <summary>
        /// Gets the target context to write to.
        /// </summary>
        public ILocalOnlyDataContext Context { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalHandlerOptions"/> class.
        /// </summary>
        /// <param name="context">
        /// The target context to write to;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="context"/> is <c>null</c>.
        /// </exception>
        public LocalHandlerOptions(ILocalOnlyDataContext context)
        {
            // Because null is rejected here, handlers such as the options writers reach
            // options.Context.LocalContext directly without a check.
            Context = context ?? throw new ArgumentNullException(nameof(context));
        }
    }
}
