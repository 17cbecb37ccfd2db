/*
 * Creates or updates the day whose EntryDate matches the command's date: an existing row is loaded
 * and tracked, a missing one is added, and either way the snapshot is mapped onto it before a
 * single save.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data.Tables.Attendance;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles adding days, by either creating a new day or updating the existing day
    /// </summary>
    public sealed class DbContextAddOrUpdateDayCommandHandler :
        DbContextCommandHandler<AddOrUpdateDayIgnoreHearingsCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            AddOrUpdateDayIgnoreHearingsCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            // SingleOrDefaultAsync throws if more than one day shares the date.
            Day day = await options.Context.Days
                .SingleOrDefaultAsync(
                    d => d.EntryDate == command.Day.Date,
                    ct)
                .ConfigureAwait(false);

            if (day == null)
            {
                day = new Day();
                options.Context.Days.Add(day);
            }

            // Mapping after Add still works because tracked changes are read when SaveChangesAsync
            // runs; for a loaded day this becomes an update.
            day.MapFromSnapshot(command.Day);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
        }
    }
}
