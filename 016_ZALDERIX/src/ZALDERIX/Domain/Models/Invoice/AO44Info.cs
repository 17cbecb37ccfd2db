/*
 * Holds the case, client and description details of an AO44 invoice as a reactive model. The
 * constructor requires non-null Client, CaseHeader and ProvidedUnderCondition objects and throws
 * ArgumentNullException otherwise. Scalar values are wrapped with ObservableProperty from
 * ReactiveDomainModel so they can be read and changed through Value. The parameterless constructor
 * supplies defaults: no duty district code, Criminal case kind, no provided-to-office kind and
 * empty strings.
 */
using System;
using System.Reactive;
using ZALDERIX.Domain.Reactive;
using static ZALDERIX.Domain.Reactive.Coercers;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class AO44Info : ReactiveDomainModel
    {
        public IValueObservable<string> DutyDistrictCode { get; }

        public InvoiceClient Client { get; }

        public InReCaseHeader CaseHeader { get; }

        public IValueObservable<CaseKind> CaseKind { get; }

        public AO44ProvidedUnderCondition ProvidedUnderCondition { get; }

        public IValueObservable<ProvidedToOfficeKind?> ProvidedToOfficeKind { get; }

        public IValueObservable<string> AccountingClassification { get; }

        public IValueObservable<string> Description { get; }

        /// <summary>
        /// Builds a blank record: fresh client, case header and condition objects, with
        /// dutyDistrictCode and providedToOfficeKind left null.
        /// </summary>
        public AO44Info()
            : this(null, new InvoiceClient(), new InReCaseHeader(), Models.Invoice.CaseKind.Criminal, new AO44ProvidedUnderCondition(), null, string.Empty, string.Empty) { }

        public AO44Info(string dutyDistrictCode, InvoiceClient client, InReCaseHeader caseHeader, CaseKind caseKind,
            AO44ProvidedUnderCondition providedUnderCondition, ProvidedToOfficeKind? providedToOfficeKind, string accountingClassification, string description)
        {
            Client = client ?? throw new ArgumentNullException(nameof(client));
            CaseHeader = caseHeader ?? throw new ArgumentNullException(nameof(caseHeader));
            ProvidedUnderCondition = providedUnderCondition ?? throw new ArgumentNullException(nameof(providedUnderCondition));
            // Unlike the three object arguments above, a null dutyDistrictCode is accepted and
            // stored as is.
            DutyDistrictCode = ObservableProperty(dutyDistrictCode);
            CaseKind = ObservableProperty(caseKind);
            ProvidedToOfficeKind = ObservableProperty(providedToOfficeKind);
            // Only AccountingClassification and Description get the TrimString coercer; the other
            // values are stored as passed.
            AccountingClassification = ObservableProperty(accountingClassification, TrimString);
            Description = ObservableProperty(description, TrimString);
        }
    }
}
