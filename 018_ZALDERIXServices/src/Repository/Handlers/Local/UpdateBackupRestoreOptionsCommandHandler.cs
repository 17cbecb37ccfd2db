/*
 * Saves the backup and restore settings by passing the command's model to the Write method of the
 * local-only BackupRestore store; the work runs synchronously and an already completed task is
 * returned.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers.Local
{
    internal sealed class UpdateBackupRestoreOptionsCommandHandler
        : LocalCommandHandler<UpdateBackupRestoreOptionsCommand>
    {
        public override Task Execute(
            UpdateBackupRestoreOptionsCommand command,
            LocalHandlerOptions options,
            CancellationToken ct)
        {
            // Cancellation is honoured only before the write starts.
            ct.ThrowIfCancellationRequested();
            options.Context.LocalContext.BackupRestore.AsWriteable().Write(command.Model);

            return Task.CompletedTask;
        }
    }
}
