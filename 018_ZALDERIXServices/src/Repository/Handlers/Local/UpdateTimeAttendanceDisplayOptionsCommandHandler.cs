/*
 * Saves the time attendance display settings by passing the command's LocalTimeAttendance model to
 * the Write method of the local-only TimeAttendance store, synchronously, then returns an already
 * completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository.Handlers.Local
{
    internal sealed class UpdateTimeAttendanceDisplayOptionsCommandHandler
        : LocalCommandHandler<UpdateTimeAttendanceDisplayOptionsCommand>
    {
        public override Task Execute(
            UpdateTimeAttendanceDisplayOptionsCommand command,
            LocalHandlerOptions options,
            CancellationToken ct)
        {
            // A cancelled token throws OperationCanceledException before anything is written.
            ct.ThrowIfCancellationRequested();
            options.Context.LocalContext.TimeAttendance.AsWriteable().Write(command.Model);

            return Task.CompletedTask;
        }
    }
}
