/*
 * Holds the defaults applied to AO44 invoices, mostly as observable properties. The parameterless
 * constructor starts from a personal address, no tax id, a criminal case, extra page rates hidden,
 * a zero tax rate and nearest rounding.
 */
using System.Reactive;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>Defaults and print options of AO44 invoices.</summary>
    public sealed class AO44InvoiceOptions : ReactiveDomainModel
    {
        public IValueObservable<AddressKind> AddressKind { get; }

        public SignatureOptions SignatureOptions { get; }

        public IValueObservable<string> Description { get; }

        public IValueObservable<AO44TaxIdKind> TaxIdKind { get; }

        public IValueObservable<CaseKind> CaseKind { get; }

        public IValueObservable<bool> ShowAllPageRates { get; }

        public IValueObservable<decimal> TaxRate { get; }

        public IValueObservable<TaxRoundingMethod> TaxRoundingMethod { get; }

        public AO44InvoiceOptions()
            : this(Invoices.AddressKind.Personal, new SignatureOptions(), string.Empty, AO44TaxIdKind.None, Invoice.CaseKind.Criminal, false, 0m, Invoices.TaxRoundingMethod.Nearest) { }

        public AO44InvoiceOptions(AddressKind addressKind, SignatureOptions signatureOptions, string description, AO44TaxIdKind taxIdKind,
            CaseKind caseKind, bool showAllPageRates, decimal taxRate, TaxRoundingMethod taxRoundingMethod)
        {
            AddressKind = ObservableProperty(addressKind);
            // Signature options are a plain object rather than an observable; a null value is
            // replaced by a new default, so the property is never null.
            SignatureOptions = signatureOptions ?? new SignatureOptions();
            // The description is trimmed on every set, so surrounding spaces never reach the
            // invoice.
            Description = ObservableProperty(description, Coercers.TrimString);
            TaxIdKind = ObservableProperty(taxIdKind);
            CaseKind = ObservableProperty(caseKind);
            ShowAllPageRates = ObservableProperty(showAllPageRates);
            // The tax rate is kept exactly as given, and it is zero in the default options.
            TaxRate = ObservableProperty(taxRate);
            TaxRoundingMethod = ObservableProperty(taxRoundingMethod);
        }
    }
}
