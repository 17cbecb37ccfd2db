using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables.Attendance;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Handles adding hearings by using DbContext
    /// </summary>
    public sealed class DbContextAddHearingCommandHandler :
        DbContextCommandHandler<AddHearingCommand>
    {
        /// <inheritdoc />
        public override async Task Execute(
            AddHearingCommand command,
            DbContextHandlerOptions options,
            CancellationToken ct)
        {
            Hearing dbHearing = Hearing.FromDomainModel(
                command.Hearing);

            // The day command pushed before this one tracks the day; a second instance of it would
            // not be tracked, so that one is used, as the update handler does.
            dbHearing.Day = options.Context.ChangeTracker.Entries<Day>()
                .Select(e => e.Entity)
                .SingleOrDefault(d => d.EntryDate == command.Hearing.Day!.Id.Value!.Value)
                ?? new Day
            {
                EntryDate = command.Hearing.Day!.Id.Value!.Value
            };

            if (dbHearing.HearingTimeSpans is null)
                dbHearing.HearingTimeSpans = new System.Collections.Generic
                    .List<HearingTimeSpan>();

            HearingTimeSpan hts = HearingTimeSpan.FromDomainModel(
                command.Hearing.HearingTimeSpans.Items.Single());

            dbHearing.HearingTimeSpans.Add(hts);

            options.Context.Hearings.Add(dbHearing);

            await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);

            command.Hearing.Id.Value = dbHearing.Id;
            command.Hearing.HearingTimeSpans.Items.Single().Id.Value = hts.Id;
        }
    }
}
