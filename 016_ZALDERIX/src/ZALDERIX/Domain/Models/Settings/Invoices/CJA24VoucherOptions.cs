/*
 * Holds the defaults a CJA24 voucher starts with: address kind, case kind, description, tax id
 * kind and a nested signature block. Each plain setting is an observable value made by
 * ObservableProperty. The signature block is its own model, whose values are observed separately.
 */
using System.Reactive;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>Defaults and print options of CJA24 vouchers.</summary>
    public sealed class CJA24VoucherOptions : ReactiveDomainModel
    {
        public IValueObservable<AddressKind> AddressKind { get; }

        public IValueObservable<CaseKind> CaseKind { get; }

        public SignatureOptions SignatureOptions { get; }

        public IValueObservable<string> Description { get; }

        public IValueObservable<CJA24TaxIdKind> TaxIdKind { get; }

        public CJA24VoucherOptions()
            : this(Invoices.AddressKind.Personal, Invoice.CaseKind.Criminal, new SignatureOptions(), string.Empty, CJA24TaxIdKind.None) { }

        public CJA24VoucherOptions(AddressKind addressKind, CaseKind caseKind, SignatureOptions signatureOptions, string description, CJA24TaxIdKind taxIdKind)
        {
            AddressKind = ObservableProperty(addressKind);
            CaseKind = ObservableProperty(caseKind);
            // A null block is replaced by a default one, so SignatureOptions is never null after
            // construction.
            SignatureOptions = signatureOptions ?? new SignatureOptions();
            Description = ObservableProperty(description, Coercers.TrimString);
            TaxIdKind = ObservableProperty(taxIdKind);
        }
    }
}
