/*
 * Moves roaming settings from the older entity stores into the key-value RoamingStore, but only
 * when the store has no version value yet. Migrate checks the version key. If it is absent,
 * Migrate writes version 3, gets a V2 root and copies its fields into the store one key at a time.
 * The V2 root comes from the V2 entity store when that read succeeds. Otherwise it is built in
 * memory from the V1 root, so V1 data reaches the store through the same V2 copy path. Whether or
 * not any copy happens, Migrate ends by ensuring the roaming database identifier.
 */
using DynamicData.Kernel;
using System;
using System.Linq;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using V2 = ZALDERIX.Data.Settings.Roaming.V2;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    /// <summary>
    /// The class uses its two entity stores only as sources: it calls TryRead on them and never
    /// writes to either one.
    /// </summary>
    public sealed class LegacyRoamingEntityMigrationPlan
    {
        /// <summary>
        /// Holds the oldest roaming root, which is read only when the V2 store yields nothing.
        /// </summary>
        private IReadOnlyEntityStore<RoamingRoot> V1EntityStore { get; }
        /// <summary>
        /// This is the preferred source; after a successful read here, the V1 store is never
        /// consulted.
        /// </summary>
        private IReadOnlyEntityStore<ZALDERIX.Data.Settings.Roaming.V2.RoamingRoot> V2EntityStore { get; }

        /// <summary>
        /// Both stores are required, and a null argument throws ArgumentNullException here, so
        /// Migrate and the helpers can use the stores without checking them.
        /// </summary>
        public LegacyRoamingEntityMigrationPlan
        (
            IReadOnlyEntityStore<RoamingRoot> v1EntityStore,
            IReadOnlyEntityStore<V2.RoamingRoot> v2EntityStore
        )
        {
            V1EntityStore = v1EntityStore ?? throw new ArgumentNullException(nameof(v1EntityStore));
            V2EntityStore = v2EntityStore ?? throw new ArgumentNullException(nameof(v2EntityStore));
        }

        /// <summary>
        /// The only gate on copying is whether the version key has a value; the store itself must
        /// not be null.
        /// </summary>
        public void Migrate(RoamingStore roamingStore)
        {
            if (roamingStore is null)
            {
                throw new ArgumentNullException(nameof(roamingStore));
            }

            // If no version is specified, migrate data into the latest store then
            // set the version to the latest.

            var version = roamingStore.Get(RoamingOptions.RoamingOptionsVersion);

            // Any existing version counts as already migrated, whatever its number; for example, a
            // store that already holds version 2 skips the copy and only gets the database
            // identifier check.
            if(!version.HasValue)
            {
                // Set the value to the latest version since we are about to change it.
                roamingStore.Set(RoamingOptions.RoamingOptionsVersion, 3);

                // Migrate
                var two = GetV2();
                // When neither entity store yields a root, nothing is copied and the store keeps
                // only the version written just above.
                if (two.HasValue)
                {
                    UpgradeV2ToLatest(two.Value, roamingStore);
                }
            }

            // Ensure our DB is initialized.
            roamingStore.EnsureRoamingDatabaseIdentifier();
        }

        /// <summary>
        /// A successful read returns the root through its implicit conversion to Optional; a failed
        /// read gives None.
        /// </summary>
        private Optional<RoamingRoot> GetV1()
        {
            if (V1EntityStore.TryRead(out var root))
            {
                return root;
            }

            return Optional<RoamingRoot>.None;
        }

        /// <summary>
        /// Chooses the source in order: the V2 store first, then a V1 root upgraded into a new V2
        /// root, and finally None when both reads fail.
        /// </summary>
        private Optional<V2.RoamingRoot> GetV2()
        {
            if(V2EntityStore.TryRead(out var root))
            {
                return root;
            }

            // This point is reached only when the V2 read failed, so V1 data never overrides data
            // already held in V2 form.
            var one = GetV1();

            if (one.HasValue)
            {
                // The upgraded root exists only in memory; it goes straight to UpgradeV2ToLatest
                // and is never saved back to either entity store.
                V2.RoamingRoot two = new V2.RoamingRoot();
                two.UpgradeFromV1(one.Value);
                return two;
            }

            return Optional<V2.RoamingRoot>.None;
        }

        /// <summary>
        /// Writes each V2 setting under its RoamingOptions key. Because of the null-conditional
        /// chains, a missing section such as a null PersonalContact writes null for each of its
        /// keys instead of throwing; only a null root itself is rejected.
        /// </summary>
        private static void UpgradeV2ToLatest(V2.RoamingRoot two, RoamingStore store)
        {
            if (two is null)
            {
                throw new ArgumentNullException(nameof(two));
            }

            store.Set(RoamingOptions.PersonalContact.Display.AllCaps, two.PersonalContact?.PersonalDisplay?.AllCaps);
            store.Set(RoamingOptions.PersonalContact.Display.Suffix, two.PersonalContact?.PersonalDisplay?.Suffix);
            store.Set(RoamingOptions.PersonalContact.Display.Title, two.PersonalContact?.PersonalDisplay?.Title);
            store.Set(RoamingOptions.PersonalContact.Address.Address1, two.PersonalContact?.Address?.Address1);
            store.Set(RoamingOptions.PersonalContact.Address.Address2, two.PersonalContact?.Address?.Address2);
            store.Set(RoamingOptions.PersonalContact.Address.City, two.PersonalContact?.Address?.City);
            store.Set(RoamingOptions.PersonalContact.Address.State, two.PersonalContact?.Address?.State);
            store.Set(RoamingOptions.PersonalContact.Address.Zip, two.PersonalContact?.Address?.Zip);
            store.Set(RoamingOptions.PersonalContact.Address.Phone, two.PersonalContact?.Address?.Phone);
            store.Set(RoamingOptions.PersonalContact.Address.Fax, two.PersonalContact?.Address?.Fax);
            store.Set(RoamingOptions.PersonalContact.Address.Email, two.PersonalContact?.Address?.Email);

            store.Set(RoamingOptions.BusinessContact.Display.Title, two.BusinessContact?.BusinessDisplay?.Title);
            store.Set(RoamingOptions.BusinessContact.Address.Address1, two.BusinessContact?.Address?.Address1);
            store.Set(RoamingOptions.BusinessContact.Address.Address2, two.BusinessContact?.Address?.Address2);
            store.Set(RoamingOptions.BusinessContact.Address.City, two.BusinessContact?.Address?.City);
            store.Set(RoamingOptions.BusinessContact.Address.State, two.BusinessContact?.Address?.State);
            store.Set(RoamingOptions.BusinessContact.Address.Zip, two.BusinessContact?.Address?.Zip);
            store.Set(RoamingOptions.BusinessContact.Address.Phone, two.BusinessContact?.Address?.Phone);
            store.Set(RoamingOptions.BusinessContact.Address.Fax, two.BusinessContact?.Address?.Fax);
            store.Set(RoamingOptions.BusinessContact.Address.Email, two.BusinessContact?.Address?.Email);

            // A null certification list is stored as null, not as an empty list. Each entry keeps
            // its Name, and its Date is converted with an explicit cast to DateOnly, with a null
            // date staying null. ToList stores a finished list rather than a deferred query.
            store.Set(RoamingOptions.Certifications, two.Certifications?.Select(c => new RoamingOptions.Certification()
            {
                Name = c.Name,
                Date = c.Date is null ? (DateOnly?)null : (DateOnly)c.Date.Value
            }).ToList());

            // The V2 DutyDistrict value is stored under the key for a user-provided duty district
            // name, while the other two district fields keep their own names.
            store.Set(RoamingOptions.FederalDistrictInformation.UserProvidedDutyDistrictName, two.FederalDistrictInformation?.DutyDistrict);
            store.Set(RoamingOptions.FederalDistrictInformation.DutyStation, two.FederalDistrictInformation?.DutyStation);
            store.Set(RoamingOptions.FederalDistrictInformation.TourOfDuty, two.FederalDistrictInformation?.TourOfDuty);

            store.Set(RoamingOptions.TaxIdentifiers.AOEmployeeId, two.TaxIdentifiers?.AOEmployeeId);
            store.Set(RoamingOptions.TaxIdentifiers.SSN, two.TaxIdentifiers?.SSN);
            store.Set(RoamingOptions.TaxIdentifiers.EIN, two.TaxIdentifiers?.EIN);

            // The parentheses make the null-conditional result a nullable enum, so the nullable
            // UpgradeFromV2 overload is chosen. A missing AO44 section maps to null. A value with
            // no mapping throws EnumCaseNotImplementedException, and the keys after it are then
            // not written.
            store.Set(RoamingOptions.Invoice.AO44.TaxIdKind, (two.AO44InvoiceOptions?.TaxIdKind).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.AO44.ShowAllPageRates, two.AO44InvoiceOptions?.ShowAllPageRates);
            store.Set(RoamingOptions.Invoice.AO44.TaxRate, two.AO44InvoiceOptions?.TaxRate);
            store.Set(RoamingOptions.Invoice.AO44.TaxRoundingMethod, (two.AO44InvoiceOptions?.TaxRoundingMethod).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.AO44.AddressKind, (two.AO44InvoiceOptions?.AddressKind).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.AO44.SignatureDateKind, (two.AO44InvoiceOptions?.SignatureDateKind).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.AO44.Signature, two.AO44InvoiceOptions?.Signature);
            store.Set(RoamingOptions.Invoice.AO44.Description, two.AO44InvoiceOptions?.Description);
            store.Set(RoamingOptions.Invoice.AO44.CaseKind, (two.AO44InvoiceOptions?.CaseKind).UpgradeFromV2());

            // CJA24 gets fewer invoice keys than AO44: it has no page-rate, tax-rate or rounding
            // settings, and its tax id kind uses its own CJA24 enum type.
            store.Set(RoamingOptions.Invoice.CJA24.TaxIdKind, (two.CJA24InvoiceOptions?.TaxIdKind).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.CJA24.AddressKind, (two.CJA24InvoiceOptions?.AddressKind).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.CJA24.CaseKind, (two.CJA24InvoiceOptions?.CaseKind).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.CJA24.SignatureDateKind, (two.CJA24InvoiceOptions?.SignatureDateKind).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.CJA24.Signature, two.CJA24InvoiceOptions?.Signature);
            store.Set(RoamingOptions.Invoice.CJA24.Description, two.CJA24InvoiceOptions?.Description);

            // SF1034 has no tax id or signature keys. Its payee details are split into attorney
            // and defender groups, and only the defender group has an accounting classification
            // code.
            store.Set(RoamingOptions.Invoice.SF1034.AddressKind, (two.SF1034InvoiceOptions?.AddressKind).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.SF1034.Description, two.SF1034InvoiceOptions?.Description);
            store.Set(RoamingOptions.Invoice.SF1034.CaseKind, (two.SF1034InvoiceOptions?.CaseKind).UpgradeFromV2());
            store.Set(RoamingOptions.Invoice.SF1034.AttorneyPayee.Approver, two.SF1034InvoiceOptions?.AttorneyPayeeInfo?.Approver);
            store.Set(RoamingOptions.Invoice.SF1034.AttorneyPayee.ApproverTitle, two.SF1034InvoiceOptions?.AttorneyPayeeInfo?.ApproverTitle);
            store.Set(RoamingOptions.Invoice.SF1034.AttorneyPayee.CertifyingOfficer, two.SF1034InvoiceOptions?.AttorneyPayeeInfo?.CertifyingOfficer);
            store.Set(RoamingOptions.Invoice.SF1034.AttorneyPayee.CertifyingOfficerTitle, two.SF1034InvoiceOptions?.AttorneyPayeeInfo?.CertifyingOfficerTitle);
            store.Set(RoamingOptions.Invoice.SF1034.AttorneyPayee.PerName, two.SF1034InvoiceOptions?.AttorneyPayeeInfo?.PerName);
            store.Set(RoamingOptions.Invoice.SF1034.AttorneyPayee.PerTitle, two.SF1034InvoiceOptions?.AttorneyPayeeInfo?.PerTitle);
            store.Set(RoamingOptions.Invoice.SF1034.DefenderPayee.Approver, two.SF1034InvoiceOptions?.DefenderPayeeInfo?.Approver);
            store.Set(RoamingOptions.Invoice.SF1034.DefenderPayee.ApproverTitle, two.SF1034InvoiceOptions?.DefenderPayeeInfo?.ApproverTitle);
            store.Set(RoamingOptions.Invoice.SF1034.DefenderPayee.CertifyingOfficer, two.SF1034InvoiceOptions?.DefenderPayeeInfo?.CertifyingOfficer);
            store.Set(RoamingOptions.Invoice.SF1034.DefenderPayee.CertifyingOfficerTitle, two.SF1034InvoiceOptions?.DefenderPayeeInfo?.CertifyingOfficerTitle);
            store.Set(RoamingOptions.Invoice.SF1034.DefenderPayee.PerName, two.SF1034InvoiceOptions?.DefenderPayeeInfo?.PerName);
            store.Set(RoamingOptions.Invoice.SF1034.DefenderPayee.PerTitle, two.SF1034InvoiceOptions?.DefenderPayeeInfo?.PerTitle);
            store.Set(RoamingOptions.Invoice.SF1034.DefenderPayee.AccountingClassificationCode, two.SF1034InvoiceOptions?.DefenderPayeeInfo?.AccountingClassificationCode);

            // This is the last key written; a null TimeAttendance section stores a null default
            // city.
            store.Set(RoamingOptions.TimeAttendance.DefaultCity, two.TimeAttendance?.DefaultCity);
        }
    }
}
