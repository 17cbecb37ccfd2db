/*
 * Inserts a day for the command's date only when none exists; an existing day is left as it is,
 * and nothing is saved in that case.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data.Tables.Attendance;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles the creation of a day, if it doesn't already exist
    /// </summary>
    public sealed class DbContextEnsureDayExistsCommandHandler :
        DbContextCommandHandler<EnsureDayExistsCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            EnsureDayExistsCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            // Throws if more than one day has this date.
            Day day = await options.Context.Days
                .SingleOrDefaultAsync(
                    d => d.EntryDate == command.Day.Date,
                    ct)
                .ConfigureAwait(false);

            // Unlike the add-or-update handler, mapping and saving both sit inside this branch, so
            // a repeated call for the same date changes nothing.
            if (day is null)
            {
                day = new Day();
                options.Context.Days.Add(day);

                day.MapFromSnapshot(command.Day);

                await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
            }
        }
    }
}
