/*
 * Holds CJA24 case details: a required case title and an observable name of the person
 * represented, which can be null.
 */
using System;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

	public sealed class CJA24CaseInfo : ReactiveDomainModel {
		public PlaintiffDefendantCaseTitle CaseTitle { get; }
		public IValueObservable<string> PersonRepresented { get; }
		public CJA24CaseInfo() : this(new PlaintiffDefendantCaseTitle(), null) { }
		public CJA24CaseInfo(PlaintiffDefendantCaseTitle caseTitle, string personRepresented) {
			CaseTitle = caseTitle ?? throw new ArgumentNullException(nameof(caseTitle));
			PersonRepresented = ObservableProperty(personRepresented);
		}
	}

}
