using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>Time and attendance options kept with the data: the city a new hearing starts with.</summary>
    public sealed class RoamingTimeAttendance : ReactiveDomainModel
    {
        public IValueObservable<string> DefaultCity { get; }

        public RoamingTimeAttendance()
            : this(string.Empty) { }

        public RoamingTimeAttendance(string defaultCity)
        {
            DefaultCity = ObservableProperty(defaultCity, Coercers.TrimString);
        }
    }
}
