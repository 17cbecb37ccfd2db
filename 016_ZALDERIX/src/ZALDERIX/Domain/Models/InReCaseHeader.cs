/*
 * Keeps both title objects alive at once, so switching IsInRe back and forth loses neither the In
 * Re text nor the parties. Title is derived from IsInRe and follows it each time IsInRe changes.
 * CopyFrom fills in whichever title matches the source's kind, then sets IsInRe. The other title
 * is left as it was.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models
{
    /// <summary>
    /// A case number whose title is either "In Re" or plaintiff v defendant: both titles are kept,
    /// and <see cref="IsInRe"/> picks the one that <see cref="Title"/> shows.
    /// </summary>
    public sealed class InReCaseHeader : ReactiveDomainModel, ICaseHeader
    {
        public IValueObservable<string> CaseNumber { get; }

        public IValueObservable<bool> IsInRe { get; }

        public InReCaseTitle InReCaseTitle { get; }

        public PlaintiffDefendantCaseTitle PlaintiffDefendantCaseTitle { get; }

        public IReadOnlyValueObservable<CaseTitle> Title { get; }

        IReadOnlyValueObservable<string> ICaseHeader.CaseNumber => CaseNumber;

        public string TitleFriendlyName => Title.Value.FriendlyName.Value;

        public InReCaseHeader()
            : this(null, new PlaintiffDefendantCaseTitle())
        {
        }

        public InReCaseHeader(string caseNumber, CaseTitle title)
        {
            if (title == null) throw new ArgumentNullException(nameof(title));

            CaseNumber = ObservableProperty(caseNumber, Coercers.TrimString);
            IsInRe = ObservableProperty(title is InReCaseTitle);
            // The passed title fills its own slot, and a new empty title fills the other. A title
            // of any other CaseTitle subclass fills neither slot, so both are new and IsInRe
            // starts false.
            InReCaseTitle = title as InReCaseTitle ?? new InReCaseTitle();
            PlaintiffDefendantCaseTitle = title as PlaintiffDefendantCaseTitle ?? new PlaintiffDefendantCaseTitle();
            Title = IsInRe.Select(inRe => inRe ? (CaseTitle)InReCaseTitle : PlaintiffDefendantCaseTitle).ToCached();
        }

        /// <summary>Copies the case number and the title, taking over the other title's kind.</summary>
        public void CopyFrom(ICaseHeader other)
        {
            if (other == null) throw new ArgumentNullException(nameof(other));

            CaseNumber.Value = other.CaseNumber.Value;
            // A source title of any other kind matches neither case, so only the case number is
            // copied and IsInRe keeps its value.
            switch (other.Title.Value)
            {
                case InReCaseTitle inRe:
                    // The title text is copied before IsInRe changes, so when Title switches to
                    // this title it already holds the copied values.
                    InReCaseTitle.CopyFrom(inRe);
                    IsInRe.Value = true;
                    break;
                case PlaintiffDefendantCaseTitle plaintiffDefendant:
                    PlaintiffDefendantCaseTitle.CopyFrom(plaintiffDefendant);
                    IsInRe.Value = false;
                    break;
            }
        }
    }
}
