/*
 * Deletes a day identified by its entry date, using a stub entity instead of loading the row.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables.Attendance;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles deletion of Days by using DbContext
    /// </summary>
    public sealed class DbContextRemoveDayCommandHandler :
        DbContextCommandHandler<RemoveDayCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            RemoveDayCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            Day day = new Day
            {
                EntryDate = command.EntryDate
            };

            // Remove attaches the stub as Deleted, so the delete uses the stub's key values; if no
            // row matches, SaveChangesAsync throws DbUpdateConcurrencyException.
            options.Context.Days.Remove(day);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
        }
    }
}
