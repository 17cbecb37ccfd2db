/*
 * Deletes a city by key without loading it first.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles removal of City rows by using DbContext
    /// </summary>
    public sealed class DbContextRemoveCityCommandHandler :
        DbContextCommandHandler<RemoveCityCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            RemoveCityCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            var c = new City { Id = command.Id };

            // Remove attaches the untracked stub as Deleted; SaveChangesAsync then deletes by key
            // and throws DbUpdateConcurrencyException if no row matched, and an already tracked
            // city with this key makes the attach throw.
            options.Context.Cities.Remove(c);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
        }
    }
}
