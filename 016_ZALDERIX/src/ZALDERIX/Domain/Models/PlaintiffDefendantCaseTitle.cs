/*
 * Models a case title made of a plaintiff and a defendant, each trimmed on assignment, plus a
 * display string recomputed from the latest value of either party. Equality requires the base
 * title check and matching current party texts. CopyFrom assigns both values into the existing
 * observables, so FriendlyName keeps following them.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models
{
    public sealed class PlaintiffDefendantCaseTitle : CaseTitle, IEquatable<PlaintiffDefendantCaseTitle>
    {
        public IValueObservable<string> Plaintiff { get; }

        public IValueObservable<string> Defendant { get; }

        public override IReadOnlyValueObservable<string> FriendlyName { get; }

        public PlaintiffDefendantCaseTitle()
            : this(null, null)
        {
        }

        public PlaintiffDefendantCaseTitle(string plaintiff, string defendant)
        {
            Plaintiff = ReactiveDomainModel.ObservableProperty(plaintiff, Coercers.TrimString);
            Defendant = ReactiveDomainModel.ObservableProperty(defendant, Coercers.TrimString);
            // Example: "Smith" and "Jones" give "Smith v Jones", and "Smith" with null gives
            // "Smith v" after trimming. When both parties are null or empty the name is empty
            // rather than a bare "v".
            FriendlyName = Plaintiff.CombineLatest(Defendant, (p, d) => String.IsNullOrEmpty(p) && String.IsNullOrEmpty(d) ? String.Empty : $"{p} v {d}".Trim()).ToCached();
        }

        public bool Equals(PlaintiffDefendantCaseTitle other)
        {
            return other != null && base.Equals(other) && Plaintiff.Value == other.Plaintiff.Value && Defendant.Value == other.Defendant.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is PlaintiffDefendantCaseTitle other && Equals(other);
        }

        public override int GetHashCode()
        {
            // A constant hash stays valid while either party changes; hash-based collections then
            // depend on Equals alone.
            return 0;
        }

        public void CopyFrom(PlaintiffDefendantCaseTitle other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            Plaintiff.Value = other.Plaintiff.Value;
            // Plaintiff is assigned before Defendant, so a FriendlyName subscriber can see an
            // intermediate name that mixes the new plaintiff with the old defendant.
            Defendant.Value = other.Defendant.Value;
        }
    }
}
