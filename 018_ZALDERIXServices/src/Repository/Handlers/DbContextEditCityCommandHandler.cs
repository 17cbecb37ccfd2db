/*
 * Renames a city without loading it first, by attaching a key-only stub and changing just its
 * name.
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
    /// Handles updates to a City by using DbContext
    /// </summary>
    public sealed class DbContextEditCityCommandHandler :
        DbContextCommandHandler<EditCityCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            EditCityCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            // Only Id is set, so the stub identifies the row by key alone and nothing is read from
            // the database.
            var c = new City { Id = command.Id };

            options.Context
                .Entry(c)
                .Property(i => i.CityName)
                .Modify(command.City);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
        }
    }
}
