/*
 * Inserts a city with the given name and returns the new row's key through command.Id.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles City additions by using DbContext
    /// </summary>
    public sealed class DbContextAddCityCommandHandler :
        DbContextCommandHandler<AddCityCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            AddCityCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            City dbCity = new City
            {
                CityName = command.City
            };

            options.Context.Cities.Add(dbCity);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);

            // The command doubles as the result: callers read Id from it once Execute completes,
            // and it holds the saved row's key only after SaveChangesAsync.
            command.Id = dbCity.Id;
        }
    }
}
