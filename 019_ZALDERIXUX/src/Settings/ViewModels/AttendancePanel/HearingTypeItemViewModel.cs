/*
 * Holds a hearing type's id and name and the repository command that saves it, set by chaining
 * WithUpdateCommand or WithAddCommand onto the constructor.
 */
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel
{
    public sealed class HearingTypeItemViewModel : UXViewModel
    {
        public int Id { get; }
        public string Name { get; }
        public IRepositoryCommand Command { get; private set; }

        public HearingTypeItemViewModel(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Each With call replaces Command, so the last one called wins.
        /// </summary>
        public HearingTypeItemViewModel WithUpdateCommand()
        {
            Command = new UpdateHearingTypeCommand(Id, Name);
            return this;
        }

        public HearingTypeItemViewModel WithAddCommand()
        {
            Command = new AddHearingTypeCommand(Name);
            return this;
        }
    }
}
