/*
 * Deletes a hearing type by key through a stub entity, without reading it first.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles removal of HearingType rows by using DbContext
    /// </summary>
    public sealed class DbContextRemoveHearingTypeCommandHandler :
        DbContextCommandHandler<RemoveHearingTypeCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            RemoveHearingTypeCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            var dbHearingType = new HearingType { Id = command.Id };

            // The stub is attached as Deleted; a missing row surfaces as
            // DbUpdateConcurrencyException from SaveChangesAsync, and an already tracked instance
            // with this key makes the attach throw.
            options.Context.HearingTypes.Remove(dbHearingType);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
        }
    }
}
