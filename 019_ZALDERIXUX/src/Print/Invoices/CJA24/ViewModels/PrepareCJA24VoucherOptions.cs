/*
 * Bundles a voucher, its options, two read-only stores and a data context builder into one
 * immutable value that is passed as a unit and unpacked again by deconstruction. The constructor
 * and the init accessors write the same readonly fields, so a with expression can replace one
 * member and keep the rest. Because it is a record, two instances are equal only when all five
 * fields are equal.
 */
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;

namespace ZALDERIX.UX.Print.Invoices.CJA24.ViewModels
{
    public sealed record PrepareCJA24VoucherOptions
    {
        /// <summary>
        /// Backing fields for the init properties; record equality and hashing compare these five
        /// fields.
        /// </summary>
        readonly CJA24Voucher _voucher;
        readonly CJA24VoucherOptions _invoiceOptions;
        readonly IReadOnlyPersistenceStore<TaxIdentifiers> _taxIdentifierStore;
        readonly IReadOnlyPersistenceStore<FederalDistrictInformation> _federalDistrictInformationStore;
        readonly DataContextBuilder _dataContextBuilder;

        /// <summary>
        /// Stores each argument as given with no checks, so a null argument leaves that member
        /// null.
        /// </summary>
        public PrepareCJA24VoucherOptions( CJA24Voucher Voucher,
            CJA24VoucherOptions InvoiceOptions, IReadOnlyPersistenceStore<TaxIdentifiers> TaxIdentifierStore,
            IReadOnlyPersistenceStore<FederalDistrictInformation> FederalDistrictInformationStore, DataContextBuilder DataContextBuilder )
        {
            _voucher = Voucher;
            _invoiceOptions = InvoiceOptions;
            _taxIdentifierStore = TaxIdentifierStore;
            _federalDistrictInformationStore = FederalDistrictInformationStore;
            _dataContextBuilder = DataContextBuilder;
        }
        /// <summary>
        /// The init accessor lets object initializers and with expressions overwrite the readonly
        /// field after the constructor has run.
        /// </summary>
        public CJA24Voucher Voucher { get => _voucher; init => _voucher = value; }
        public CJA24VoucherOptions InvoiceOptions { get => _invoiceOptions; init => _invoiceOptions = value; }
        public IReadOnlyPersistenceStore<TaxIdentifiers> TaxIdentifierStore { get => _taxIdentifierStore; init => _taxIdentifierStore = value; }
        public IReadOnlyPersistenceStore<FederalDistrictInformation> FederalDistrictInformationStore { get => _federalDistrictInformationStore; init => _federalDistrictInformationStore = value; }
        public DataContextBuilder DataContextBuilder { get => _dataContextBuilder; init => _dataContextBuilder = value; }

        /// <summary>
        /// Returns the members in constructor parameter order, so var (voucher, options, taxStore,
        /// districtStore, builder) = x lines up with how x was built.
        /// </summary>
        public void Deconstruct( out CJA24Voucher Voucher, out CJA24VoucherOptions InvoiceOptions,
            out IReadOnlyPersistenceStore<TaxIdentifiers> TaxIdentifierStore,
            out IReadOnlyPersistenceStore<FederalDistrictInformation> FederalDistrictInformationStore, out DataContextBuilder DataContextBuilder )
        {
            Voucher = this.Voucher;
            InvoiceOptions = this.InvoiceOptions;
            TaxIdentifierStore = this.TaxIdentifierStore;
            FederalDistrictInformationStore = this.FederalDistrictInformationStore;
            DataContextBuilder = this.DataContextBuilder;
        }
    }
}
