/*
 * Holds the SF1034-specific details of an invoice: the client, the case header, the appeal info,
 * and observable settings for the district, case and office kinds and the text fields. The
 * parameterless constructor starts with a criminal case provided to an attorney, new sub-objects
 * and empty text.
 */
using System;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class SF1034Info : ReactiveDomainModel
    {
        public IValueObservable<string> DutyDistrictCode { get; }
        public InvoiceClient Client { get; }
        public PlaintiffDefendantCaseHeader CaseHeader { get; }
        public IValueObservable<CaseKind> CaseKind { get; }
        public IValueObservable<ProvidedToOfficeKind> ProvidedToOfficeKind { get; }
        public AppealInfo AppealInfo { get; }
        public IValueObservable<string> AccountingClassification { get; }
        public IValueObservable<string> Description { get; }

        public SF1034Info()
            : this(null, new InvoiceClient(), new PlaintiffDefendantCaseHeader(), Models.Invoice.CaseKind.Criminal, Models.Invoice.ProvidedToOfficeKind.Attorney, new AppealInfo(), string.Empty, string.Empty) { }

        public SF1034Info(string dutyDistrictCode, InvoiceClient client, PlaintiffDefendantCaseHeader caseHeader, CaseKind caseKind,
            ProvidedToOfficeKind providedToOfficeKind, AppealInfo appealInfo, string accountingClassification, string description)
        {
            // The three object parts are required and throw on null, while the string values may
            // be null. Accounting classification and description are trimmed whenever they are
            // set.
            Client = client ?? throw new ArgumentNullException(nameof(client));
            CaseHeader = caseHeader ?? throw new ArgumentNullException(nameof(caseHeader));
            AppealInfo = appealInfo ?? throw new ArgumentNullException(nameof(appealInfo));
            // The duty district code is stored as given, without trimming, and it defaults to
            // null.
            DutyDistrictCode = ObservableProperty(dutyDistrictCode);
            CaseKind = ObservableProperty(caseKind);
            ProvidedToOfficeKind = ObservableProperty(providedToOfficeKind);
            AccountingClassification = ObservableProperty(accountingClassification, Coercers.TrimString);
            Description = ObservableProperty(description, Coercers.TrimString);
        }
    }
}
