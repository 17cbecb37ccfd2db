/*
 * Holds a city's id and name and the repository command that saves it, set by chaining
 * WithUpdateCommand or WithAddCommand onto the constructor.
 */
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel
{
    public sealed class CityItemViewModel : UXViewModel
    {
        public int Id { get; }
        public string Name { get; }
        public IRepositoryCommand Command { get; private set; }

        public CityItemViewModel(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public CityItemViewModel WithUpdateCommand()
        {
            Command = new EditCityCommand(Id, Name);
            return this;
        }

        public CityItemViewModel WithAddCommand()
        {
            // The add command takes only the name; Id is not passed on.
            Command = new AddCityCommand(Name);
            return this;
        }
    }
}
