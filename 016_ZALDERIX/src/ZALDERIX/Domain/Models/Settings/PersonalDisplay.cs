/*
 * Builds the reporter's display name from a fixed licensed name, a suffix and an all-caps switch.
 * Name never changes after construction, while AllCaps and Suffix are observable. DisplayName is
 * derived from all three, and the title goes to the base Display.
 */
using System.Reactive;
using ZALDERIX.Domain.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>The reporter's name as displayed: the licensed name, a suffix, optionally in capitals.</summary>
    public sealed class PersonalDisplay : Display
    {
        /// <summary>The licensed name; read-only, as it comes from the activation key.</summary>
        public IReadOnlyValueObservable<Name> Name { get; }

        public IValueObservable<bool> AllCaps { get; }

        public IValueObservable<string> Suffix { get; }

        public override IReadOnlyValueObservable<string> DisplayName { get; }

        public PersonalDisplay()
            : this(new Name(string.Empty), false, string.Empty, string.Empty) { }

        public PersonalDisplay(Name name, bool allCaps, string suffix, string title)
            : base(title)
        {
            Name = ReadOnlyFacade(name ?? new Name(string.Empty));
            AllCaps = ObservableProperty(allCaps);
            Suffix = ObservableProperty(suffix, Coercers.TrimString);
            // DisplayName is recomputed from the latest AllCaps and Suffix values, reading the
            // fixed Name through Name.Value. For example, suffix "Jr." with caps on gives
            // FormattedName + ", Jr." in upper case. An empty suffix adds no comma.
            DisplayName = AllCaps.CombineLatest(Suffix, (caps, suffix) =>
                {
                    var text = string.IsNullOrEmpty(suffix) ? Name.Value.FormattedName : Name.Value.FormattedName + ", " + suffix;
                    return caps ? text.ToUpperInvariant() : text;
                })
                .ToCached();
        }
    }
}
