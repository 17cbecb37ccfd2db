/*
 * Sets up the roaming settings layer: from one database Context it builds a single RoamingStore
 * and hands that same instance to each typed persistence store, so they all read and write the
 * same RoamingConfiguration key-value data. The two contact stores also receive the authorization
 * profile store. Consumers reach each typed store only through its read-only interface.
 */
using System;

using ZALDERIX.Data.PersistenceStores.Roaming;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.Data.PersistenceStores
{
    public sealed class RoamingPersistenceStoreContext : IRoamingPersistenceStoreContext
    {
        /// <summary>
        /// Exposed as the concrete type so callers can reach EnsureMigrated and
        /// EnsureRoamingDatabaseIdentifier, which the typed stores do not offer.
        /// </summary>
        public RoamingStore RoamingStore { get; }

        public IReadOnlyPersistenceStore<PersonalContact> PersonalContact { get; }
        public IReadOnlyPersistenceStore<BusinessContact> BusinessContact { get; }
        public IReadOnlyPersistenceStore<CertificationCollection> CertificationCollection { get; }
        public IReadOnlyPersistenceStore<FederalDistrictInformation> FederalDistrictInformation { get; }
        public IReadOnlyPersistenceStore<TaxIdentifiers> TaxIdentifiers { get; }
        public IReadOnlyPersistenceStore<RoamingTimeAttendance> TimeAttendance { get; }

        public IReadOnlyPersistenceStore<AO44InvoiceOptions> AO44InvoiceOptions { get; }
        public IReadOnlyPersistenceStore<CJA24VoucherOptions> CJA24VoucherOptions { get; }
        public IReadOnlyPersistenceStore<SF1034VoucherOptions> SF1034VoucherOptions { get; }
        public IReadOnlyPersistenceStore<PrivateInvoiceOptions> PrivateInvoiceOptions { get; }

        public RoamingPersistenceStoreContext(
            Context context,
            IAuthorizationProfilePersistenceStore authStore)
        {
            // Both arguments are checked before anything is built, so a null argument never leaves
            // a half-built context.
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (authStore == null)
            {
                throw new ArgumentNullException(nameof(authStore));
            }

            // Built first because every store below takes it as its backing store.
            this.RoamingStore = new RoamingStore(
                context: context);

            this.PersonalContact = new PersonalContactPersistenceStore(
                store: this.RoamingStore,
                authorizationPersistenceStore: authStore);

            this.BusinessContact = new BusinessContactPersistenceStore(
                roamingStore: this.RoamingStore,
                authorizationPersistenceStore: authStore);

            this.CertificationCollection = new CertificationCollectionPersistenceStore(
                store: this.RoamingStore);

            this.FederalDistrictInformation = new FederalDistrictInformationPersistenceStore(
                store: this.RoamingStore);

            this.TaxIdentifiers = new TaxIdentifiersPersistenceStore(
                store: this.RoamingStore);

            this.TimeAttendance = new TimeAttendancePersistenceStore(
                roamingStore: this.RoamingStore);

            this.AO44InvoiceOptions = new AO44InvoiceOptionsPersistenceStore(
                store: this.RoamingStore);

            this.CJA24VoucherOptions = new CJA24InvoiceOptionsPersistenceStore(
                store: this.RoamingStore);

            this.SF1034VoucherOptions = new SF1034VoucherOptionsPersistenceStore(
                store: this.RoamingStore);

            this.PrivateInvoiceOptions = new PrivateInvoiceOptionsPersistenceStore(
                store: this.RoamingStore);
        }
    }
}
