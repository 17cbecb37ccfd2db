using System.Reactive;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>Local display options of the time and attendance list.</summary>
    public sealed class LocalTimeAttendance : ReactiveDomainModel
    {
        public IValueObservable<bool> ExpandEvents { get; }

        public LocalTimeAttendance()
            : this(false) { }

        public LocalTimeAttendance(bool expandEvents)
        {
            ExpandEvents = ObservableProperty(expandEvents);
        }
    }
}
