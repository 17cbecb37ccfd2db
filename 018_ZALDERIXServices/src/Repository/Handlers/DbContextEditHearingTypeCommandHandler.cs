/*
 * Renames a hearing type in place by attaching a stub that carries only its key and changing its
 * Hearing property, with no prior read.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles updates to a HearingType by using DbContext
    /// </summary>
    public sealed class DbContextEditHearingTypeCommandHandler :
        DbContextCommandHandler<UpdateHearingTypeCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            UpdateHearingTypeCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            var dbHearingType = new HearingType { Id = command.Id };

            // The stub's entry is taken from the context, and Modify is applied to the Hearing
            // property alone, which holds the type's name.
            options.Context
                .Entry(dbHearingType)
                .Property(e => e.Hearing)
                .Modify(command.Name);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
        }
    }
}
