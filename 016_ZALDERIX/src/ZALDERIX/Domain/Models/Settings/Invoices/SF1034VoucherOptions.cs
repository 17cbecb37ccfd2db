/*
 * Holds the defaults an SF1034 voucher starts with: address kind, case kind and description as
 * observable values. It also keeps both payee blocks side by side, one for an attorney's office
 * and one for a defender's office.
 */
using System.Reactive;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>Defaults and print options of SF1034 vouchers.</summary>
    public sealed class SF1034VoucherOptions : ReactiveDomainModel
    {
        public IValueObservable<AddressKind> AddressKind { get; }

        public IValueObservable<CaseKind> CaseKind { get; }

        public IValueObservable<string> Description { get; }

        public SF1034AttorneyPayeeInfo AttorneyPayeeInfo { get; }

        public SF1034DefenderPayeeInfo DefenderPayeeInfo { get; }

        /// <summary>
        /// Defaults to a personal address, a criminal case, an empty description and empty payee
        /// blocks.
        /// </summary>
        public SF1034VoucherOptions()
            : this(Invoices.AddressKind.Personal, Invoice.CaseKind.Criminal, string.Empty, new SF1034AttorneyPayeeInfo(), new SF1034DefenderPayeeInfo()) { }

        public SF1034VoucherOptions(AddressKind addressKind, CaseKind caseKind, string description, SF1034AttorneyPayeeInfo attorneyPayeeInfo, SF1034DefenderPayeeInfo defenderPayeeInfo)
        {
            AddressKind = ObservableProperty(addressKind);
            CaseKind = ObservableProperty(caseKind);
            Description = ObservableProperty(description, Coercers.TrimString);
            // Null payee blocks are replaced by empty ones, so neither property is null after
            // construction.
            AttorneyPayeeInfo = attorneyPayeeInfo ?? new SF1034AttorneyPayeeInfo();
            DefenderPayeeInfo = defenderPayeeInfo ?? new SF1034DefenderPayeeInfo();
        }
    }
}
