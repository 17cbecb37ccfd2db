/*
 * Keeps a fixed list of certifications copied from the input, with null treated as empty. It
 * counts as certified when any entry has a non-blank name.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>The reporter's certifications.</summary>
    public sealed class CertificationCollection
    {
        public IReadOnlyList<Certification> Certifications { get; }

        /// <summary>Whether at least one certification is named.</summary>
        public bool IsCertified => Certifications.Any(c => !string.IsNullOrWhiteSpace(c.Name.Value));

        public CertificationCollection()
            : this(Enumerable.Empty<Certification>()) { }

        public CertificationCollection(IEnumerable<Certification> certifications)
        {
            // ToList copies the entries, so later changes to the source sequence do not reach this
            // list.
            Certifications = (certifications ?? Enumerable.Empty<Certification>()).ToList();
        }
    }
}
