/*
 * Wraps the database Context that every DbContextCommandHandler receives through the non-generic
 * Execute path; the context is set once at construction and cannot be null afterwards.
 */
using System;

using ZALDERIX.Data;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Container for options included in a push to
    /// <see cref="DbContextCommandHandler{T}"/> instances.
    /// </summary>
    public sealed class DbContextHandlerOptions : IHandlerOptions
    {
        /// <summary>
        /// Gets the target context to write to.
        /// </summary>
        public Context Context { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbContextHandlerOptions"/> class.
        /// </summary>
        /// <param name="context">
        /// The target context to write to;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="context"/> is <c>null</c>.
        /// </exception>
        public DbContextHandlerOptions(Context context)
        {
            // Because null fails here, handlers can use options.Context without a check of their
            // own.
            Context = context ?? throw new ArgumentNullException(nameof(context));
        }
    }
}
