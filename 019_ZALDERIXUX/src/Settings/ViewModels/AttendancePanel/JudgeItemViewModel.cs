/*
 * Immutable row for one judge that can carry the repository command needed to persist it; the With
 * methods set that command and return the same instance for chaining.
 */
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.UX.Edit.TimeAttendance.ViewModels;

namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel
{
    public sealed class JudgeItemViewModel : UXViewModel
    {
        public int Id { get; }
        public string Initials { get; }
        public JudgeTypeEnumImpl Kind { get; }
        public IRepositoryCommand Command { get; private set; }

        public JudgeItemViewModel(int id, string initials, JudgeKind kind)
        {
            Id = id;
            Initials = initials;
            Kind = kind.ToImpl();
        }

        public JudgeItemViewModel WithUpdateCommand()
        {
            Command = new UpdateJudgeCommand(Id, Initials, Kind.ToDomain());
            return this;
        }

        public JudgeItemViewModel WithAddCommand()
        {
            // The add command takes no Id. Command stays null until one of these two methods runs,
            // and a later call replaces the earlier command.
            Command = new AddJudgeCommand(Initials, Kind.ToDomain());
            return this;
        }
    }
}
