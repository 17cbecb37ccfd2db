using System.Reactive;

namespace ZALDERIX.Domain.Models
{
    /// <summary>The title of a case, either "In Re" or plaintiff v defendant.</summary>
    public abstract class CaseTitle
    {
        public abstract IReadOnlyValueObservable<string> FriendlyName { get; }

        /// <summary>The part of equality the subclasses share: the other title exists.</summary>
        protected bool Equals(CaseTitle other) => !(other is null);

        public override bool Equals(object obj) => Equals(obj as CaseTitle);

        public override int GetHashCode() => 0;

        public override string ToString() => FriendlyName.Value;
    }
}
