/*
 * Shows a business by its trimmed name. DisplayName is a cached view of Name, so it follows every
 * change, while the Display base handles the title.
 */
using System.Reactive;
using ZALDERIX.Domain.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>The business name as displayed, with a title under it.</summary>
    public sealed class BusinessDisplay : Display
    {
        public IValueObservable<string> Name { get; }

        public override IReadOnlyValueObservable<string> DisplayName { get; }

        public BusinessDisplay()
            : this(string.Empty, string.Empty) { }

        public BusinessDisplay(string businessName, string title)
            : base(title)
        {
            Name = ObservableProperty(businessName, Coercers.TrimString);
            DisplayName = Name.ToCached();
        }
    }
}
