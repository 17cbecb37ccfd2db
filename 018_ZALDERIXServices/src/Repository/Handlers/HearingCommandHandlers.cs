/*
 * Applies hearing and hearing time span commands to the context in the handler options, and each
 * Execute saves its own change with SaveChangesAsync. Updates load the row, copy the domain model
 * onto it, and take related entities from the change tracker before creating or attaching new
 * ones. Removals and the time span insert never load the parent row; they use entities that hold
 * only the key. The hearing update allows at most one time span per hearing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using ZALDERIX.Data.Tables.Attendance;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
	public sealed class DbContextUpdateHearingCommandHandler
		: DbContextCommandHandler<UpdateHearingCommand>
	{
		public override async Task Execute(UpdateHearingCommand command, DbContextHandlerOptions options, System.Threading.CancellationToken ct)
		{
			// Loads the hearing with its time spans so the count check below sees every stored
			// span; SingleAsync throws if no hearing has the command's Id.
			var dbHearing = await options.Context.Hearings
				.Include(h => h.HearingTimeSpans)
				.SingleAsync(h => h.Id == command.Hearing.Id.Value, ct)
				.ConfigureAwait(false);

			// A hearing with no span gets an empty one, so the mapping below always has exactly
			// one target; two or more stored spans stop the update before anything changes.
			if (dbHearing.HearingTimeSpans.Count == 0)
			{
				dbHearing.HearingTimeSpans.Add(new HearingTimeSpan());
			}
			else if (dbHearing.HearingTimeSpans.Count > 1)
			{
				throw new InvalidOperationException($"Expected exactly 0 or 1 HearingTimeSpans to be attached to hearing. Loaded {dbHearing.HearingTimeSpans.Count}.");
			}

			Hearing.FromDomainModel(command.Hearing, dbHearing);

			// Single on the domain side throws unless the command's hearing carries exactly one
			// time span.
			HearingTimeSpan.FromDomainModel(command.Hearing.HearingTimeSpans.Items.Single(), dbHearing.HearingTimeSpans.Single());

			// Only entities this context already tracks are searched, so a Day added earlier is
			// reused instead of a second instance with the same EntryDate; a new Day is created
			// only when none is tracked.
			var dbDay = options.Context.ChangeTracker.Entries<Day>()
				.Select(e => e.Entity)
				.SingleOrDefault(d => d.EntryDate == command.Hearing.Day.Id.Value.Value);
			dbHearing.Day = dbDay ?? new Day { EntryDate = command.Hearing.Day.Id.Value.Value };

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextRemoveHearingCommandHandler
		: DbContextCommandHandler<RemoveHearingCommand>
	{
		public override async Task Execute(RemoveHearingCommand command, DbContextHandlerOptions options, System.Threading.CancellationToken ct)
		{
			var dbHearing =
				new Hearing
				{
					Id = command.Id
				};
			// Remove on an untracked entity holding only the key marks it Deleted;
			// SaveChangesAsync then deletes by Id and throws if no row matched.
			options.Context.Hearings.Remove(dbHearing);
			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextAddHearingTimeSpanCommandHandler
		: DbContextCommandHandler<AddHearingTimeSpanCommand>
	{
		public override async Task Execute(AddHearingTimeSpanCommand command, DbContextHandlerOptions options, System.Threading.CancellationToken ct)
		{
			var dbHearingTimeSpan =
				HearingTimeSpan.FromDomainModel(command.HearingTimeSpan, existingEntity: null); // WARNING: UpdateHearingCommandHandler also adds a new HearingTimeSpan if one is not already there. If ones from both handlers get tracked, this will soon fail.
			// Attached, so the existing hearing is referred to rather than inserted again.
			dbHearingTimeSpan.Hearing =
				options.Context.Attach(new Hearing
				{
					Id = command.HearingTimeSpan.Hearing.Id.Value.Value
				}).Entity;
			options.Context.HearingTimeSpans.Add(dbHearingTimeSpan);
			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
			// The key generated on insert is copied back into the command's time span so the
			// caller sees it.
			command.HearingTimeSpan.Id.Value = dbHearingTimeSpan.Id;
		}
	}

	public sealed class DbContextUpdateHearingTimeSpanCommandHandler
		: DbContextCommandHandler<UpdateHearingTimeSpanCommand>
	{
		public override async Task Execute(UpdateHearingTimeSpanCommand command, DbContextHandlerOptions options, System.Threading.CancellationToken ct)
		{
			var dbHearingTimeSpan = await options.Context.HearingTimeSpans
				.SingleAsync(hts => hts.Id == command.HearingTimeSpan.Id.Value, ct)
				.ConfigureAwait(false);

			HearingTimeSpan.FromDomainModel(command.HearingTimeSpan, dbHearingTimeSpan);

			// A tracked hearing is reused because attaching a second instance with the same Id
			// would throw; a key-only stub is attached only when none is tracked.
			var dbHearing = options.Context.ChangeTracker.Entries<Hearing>()
				.Select(e => e.Entity)
				.SingleOrDefault(h => h.Id == command.HearingTimeSpan.Hearing.Id.Value.Value);
			dbHearingTimeSpan.Hearing = dbHearing ?? options.Context.Attach(new Hearing { Id = command.HearingTimeSpan.Hearing.Id.Value.Value }).Entity;

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextRemoveHearingTimeSpanCommandHandler
		: DbContextCommandHandler<RemoveHearingTimeSpanCommand>
	{
		public override async Task Execute(RemoveHearingTimeSpanCommand command, DbContextHandlerOptions options, System.Threading.CancellationToken ct)
		{
			var dbHearingTimeSpan =
				new HearingTimeSpan
				{
					Id = command.Id
				};
			// Deleted by key alone, as for hearings above.
			options.Context.HearingTimeSpans.Remove(dbHearingTimeSpan);
			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}
}
