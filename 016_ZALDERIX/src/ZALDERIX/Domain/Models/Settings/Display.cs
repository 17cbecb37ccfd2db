using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>How a contact is shown: the name as displayed, and a title under it.</summary>
    public abstract class Display : ReactiveDomainModel
    {
        public abstract IReadOnlyValueObservable<string> DisplayName { get; }

        public IValueObservable<string> Title { get; }

        protected Display(string title)
        {
            Title = ObservableProperty(title, Coercers.TrimString);
        }
    }
}
