/*
 * Inserts a hearing type and reports the new row's key back on the command.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles HearingType additions by using DbContext
    /// </summary>
    public sealed class DbContextAddHearingTypeCommandHandler :
        DbContextCommandHandler<AddHearingTypeCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            AddHearingTypeCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            // The command's Name goes into the entity's Hearing property, which holds the type's
            // name.
            HearingType dbHearingType = new HearingType
            {
                Hearing = command.Name
            };

            options.Context.HearingTypes.Add(dbHearingType);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);

            // Set after saving, when the key of the inserted row is known.
            command.Id = dbHearingType.Id;
        }
    }
}
