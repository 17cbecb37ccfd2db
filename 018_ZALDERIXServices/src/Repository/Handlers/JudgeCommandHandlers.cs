/*
 * Adds, edits and removes Judge rows through the context in the handler options, and each handler
 * saves its own change. Adds return the generated key through the command, while edits and
 * removals never load the row and work from a new Judge holding only the command's Id.
 */
using System;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore.ChangeTracking;

using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers
{
	public sealed class DbContextAddJudgeCommandHandler
		: DbContextCommandHandler<AddJudgeCommand>
	{
		public override async Task Execute(AddJudgeCommand command, DbContextHandlerOptions options, System.Threading.CancellationToken ct)
		{
			var dbJudge = new Judge
			{
				Initials = command.Initials,
				JudgeKind = command.Kind.ToImpl(),
			};
			options.Context.Judges.Add(dbJudge);
			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
			// The key generated by SaveChangesAsync is on the entity now and is handed back
			// through the command.
			command.Id = dbJudge.Id;
		}
	}

	public sealed class DbContextEditJudgeCommandHandler
		: DbContextCommandHandler<UpdateJudgeCommand>
	{
		public override async Task Execute(UpdateJudgeCommand command, DbContextHandlerOptions options, System.Threading.CancellationToken ct)
		{
			var dbJudge = new Judge { Id = command.Id };
			// Returns the context entry for a judge; both property changes below go through
			// entries for the same key-only stub.
			EntityEntry<Judge> Entry(Judge j)
			{
				return options.Context.Entry(j);
			}

			Entry(dbJudge)
				.Property(i => i.Initials)
				.Modify(command.Initials);
			Entry(dbJudge)
				.Property(i => i.JudgeKind)
				.Modify(command.Kind.ToImpl());

			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}

	public sealed class DbContextRemoveJudgeCommandHandler
		: DbContextCommandHandler<RemoveJudgeCommand>
	{
		public override async Task Execute(RemoveJudgeCommand command, DbContextHandlerOptions options, System.Threading.CancellationToken ct)
		{
			var dbJudge =
				new Judge
				{
					Id = command.Id
				};
			// Removal is by key only; SaveChangesAsync throws if no judge has that Id.
			options.Context.Judges.Remove(dbJudge);
			await options.Context.SaveChangesAsync(ct).ConfigureAwait(false);
		}
	}
}
