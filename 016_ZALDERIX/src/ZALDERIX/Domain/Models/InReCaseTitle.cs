/*
 * Models a case title given as one in-re description, keeping the description trimmed and deriving
 * a display string that follows it as it changes. Equality combines the base title check with the
 * current description text. CopyFrom writes into the existing observable instead of replacing it,
 * so the derived name keeps tracking the same source.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models
{
    public sealed class InReCaseTitle : CaseTitle, IEquatable<InReCaseTitle>
    {
        public IValueObservable<string> InReDescription { get; }

        public override IReadOnlyValueObservable<string> FriendlyName { get; }

        public InReCaseTitle()
            : this(null)
        {
        }

        public InReCaseTitle(string inReDescription)
        {
            InReDescription = ReactiveDomainModel.ObservableProperty(inReDescription, Coercers.TrimString);
            // Example: " Smith " is trimmed to "Smith" and gives "In Re: Smith"; a null
            // description gives "In Re:" once the trailing space is trimmed.
            FriendlyName = InReDescription.Select(r => $"In Re: {r}".Trim()).ToCached();
        }

        public bool Equals(InReCaseTitle other)
        {
            return other != null && base.Equals(other) && InReDescription.Value == other.InReDescription.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is InReCaseTitle other && Equals(other);
        }

        public override int GetHashCode()
        {
            // A constant hash stays consistent with Equals while the description changes, so hash
            // lookups rely entirely on Equals.
            return 0;
        }

        public void CopyFrom(InReCaseTitle other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            InReDescription.Value = other.InReDescription.Value;
        }
    }
}
