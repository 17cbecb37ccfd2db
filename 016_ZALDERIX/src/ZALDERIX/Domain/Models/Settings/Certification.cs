/*
 * Holds one certification's name, trimmed whenever it is set, and an optional date, both as
 * observable properties; the default is an empty name with no date.
 */
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>One certification of the reporter, with the date it was earned.</summary>
    public sealed class Certification : ReactiveDomainModel
    {
        public IValueObservable<string> Name { get; }

        public IValueObservable<DateOnly?> Date { get; }

        public Certification()
            : this(string.Empty, null) { }

        public Certification(string name, DateOnly? date)
        {
            Name = ObservableProperty(name, Coercers.TrimString);
            Date = ObservableProperty(date);
        }
    }
}
