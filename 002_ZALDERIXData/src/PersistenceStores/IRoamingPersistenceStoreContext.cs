/*
 * Gathers read-only access to each roaming settings model, namely contacts, certifications,
 * district details, tax identifiers, time attendance and the options for each invoice and voucher
 * form, next to the RoamingStore they sit beside.
 */
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.Data.PersistenceStores
{
    public interface IRoamingPersistenceStoreContext
    {
        RoamingStore RoamingStore { get; }

        /// <summary>
        /// Each property exposes only Read, so code holding this interface cannot write these
        /// models through it.
        /// </summary>
        IReadOnlyPersistenceStore<PersonalContact> PersonalContact { get; }
        IReadOnlyPersistenceStore<BusinessContact> BusinessContact { get; }
        IReadOnlyPersistenceStore<CertificationCollection> CertificationCollection { get; }
        IReadOnlyPersistenceStore<FederalDistrictInformation> FederalDistrictInformation { get; }
        IReadOnlyPersistenceStore<TaxIdentifiers> TaxIdentifiers { get; }
        IReadOnlyPersistenceStore<RoamingTimeAttendance> TimeAttendance { get; }
        IReadOnlyPersistenceStore<AO44InvoiceOptions> AO44InvoiceOptions { get; }
        IReadOnlyPersistenceStore<CJA24VoucherOptions> CJA24VoucherOptions { get; }
        IReadOnlyPersistenceStore<SF1034VoucherOptions> SF1034VoucherOptions { get; }
        IReadOnlyPersistenceStore<PrivateInvoiceOptions> PrivateInvoiceOptions { get; }
    }
}
