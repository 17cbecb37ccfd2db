/*
 * Holds a case number and a plaintiff-versus-defendant title, and offers both through ICaseHeader
 * as read-only views. The title object is fixed at construction. CopyFrom overwrites the case
 * number and copies title fields into that object only when the source title is of the same kind.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models
{
    /// <summary>A case number with a plaintiff v defendant title.</summary>
    public sealed class PlaintiffDefendantCaseHeader : ReactiveDomainModel, ICaseHeader
    {
        public IValueObservable<string> CaseNumber { get; }

        public PlaintiffDefendantCaseTitle Title { get; }

        IReadOnlyValueObservable<string> ICaseHeader.CaseNumber => CaseNumber;

        private readonly IReadOnlyValueObservable<CaseTitle> _title;

        IReadOnlyValueObservable<CaseTitle> ICaseHeader.Title => _title;

        public string TitleFriendlyName => Title.FriendlyName.Value;

        public PlaintiffDefendantCaseHeader()
            : this(null, new PlaintiffDefendantCaseTitle())
        {
        }

        public PlaintiffDefendantCaseHeader(string caseNumber, PlaintiffDefendantCaseTitle title)
        {
            // The case number is trimmed on every set, including values copied in through
            // CopyFrom.
            CaseNumber = ObservableProperty(caseNumber, Coercers.TrimString);
            Title = title ?? throw new ArgumentNullException(nameof(title));
            _title = ReadOnlyFacade<CaseTitle>(Title);
        }

        /// <summary>Copies the case number, and the title when it is also plaintiff v defendant.</summary>
        public void CopyFrom(ICaseHeader other)
        {
            if (other == null) throw new ArgumentNullException(nameof(other));

            CaseNumber.Value = other.CaseNumber.Value;
            // Titles of other kinds are skipped, which leaves this title unchanged even though the
            // case number is still copied.
            if (other.Title.Value is PlaintiffDefendantCaseTitle title)
            {
                Title.CopyFrom(title);
            }
        }
    }
}
