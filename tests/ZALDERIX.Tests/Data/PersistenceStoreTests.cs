/*
 * Writes every local and roaming settings model through one context and reads it back through a
 * second context from the same builder. The reads must therefore come from storage rather than
 * from objects held in memory. A third test commits an expired authorization profile through one
 * store and reads it through a new store over the same file. It also checks which profile the
 * store hands out once the stored one is no longer valid.
 */
using System;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;
using ZALDERIX.Domain.Models.UserProfile;
using Stenaura.Licensing;

namespace ZALDERIX.Tests.Data
{
    public class PersistenceStoreTests
    {
        /// <summary>
        /// The stores are exposed as read-only; the cast to the writable interface throws if a
        /// store does not implement it.
        /// </summary>
        private static void Write<T>(IReadOnlyPersistenceStore<T> store, T model) => ((IPersistenceStore<T>)store).Write(model);

        [Fact]
        public void LocalStoresRoundTrip()
        {
            using var folder = new DataFolder();
            var builder = folder.Start();
            using (var context = builder.GetLocalOnlyInstance())
            {
                var local = context.LocalContext;
                Write(local.BackupRestore, new BackupRestore(true, "/backups", false));
                Write(local.PrintingSaving, new PrintingSaving(FileSaveAction.OpenFolder, FileSaveAction.Nothing));
                Write(local.TimeAttendance, new LocalTimeAttendance(true));
                Write(local.InvoiceFilterOptions, new InvoiceFilterOptions(FilterSubject.OrderDate, FilterType.Quarter, new MostRecentCountFilter(25)));
            }

            // A second local-only instance from the same builder reads what the first instance
            // wrote and disposed.
            using (var context = builder.GetLocalOnlyInstance())
            {
                var local = context.LocalContext;
                var backup = local.BackupRestore.Read();
                Assert.Equal((true, "/backups", false), (backup.EnableAutoSave.Value, backup.AutoSavePath.Value, backup.EnableAutoRestorePrompt.Value));
                Assert.Equal(FileSaveAction.Nothing, local.PrintingSaving.Read().XlsxFileSaveAction.Value);
                Assert.True(local.TimeAttendance.Read().ExpandEvents.Value);
                var filter = local.InvoiceFilterOptions.Read();
                Assert.Equal((FilterType.Quarter, 25), (filter.FilterType.Value, filter.MostRecentCountFilter.Count.Value));
                // The installation record was never written above; the assertions only require
                // that it carries a non-empty telemetry id and a machine id.
                var installation = local.Installation.Read();
                Assert.NotEqual(Guid.Empty, installation.MachineTelemetryId);
                Assert.NotNull(installation.MachineId.Value);
            }
        }

        [Fact]
        public void RoamingStoresRoundTrip()
        {
            using var folder = new DataFolder();
            var builder = folder.Start();
            using (var context = builder.GetInstance())
            {
                var roaming = context.RoamingContext;
                // The name given here is not what is read back: the display name below is built
                // from the authorization profile's full name in capitals, joined to the suffix by
                // a comma and space.
                Write(roaming.PersonalContact, new PersonalContact(new PersonalDisplay(new Name("ignored"), true, "RMR", "Official Court Reporter"),
                    new Address("1 Main St", "Suite 2", "Atlanta", State.GA, "30303", "404 555 0100", "404 555 0101", "a@example.com")));
                // The business name is replaced the same way; the name read back comes from the
                // authorization profile's business name.
                Write(roaming.BusinessContact, new BusinessContact(new BusinessDisplay("ignored", "Owner"), new Address()));
                Write(roaming.CertificationCollection, new CertificationCollection(new[] { new Certification("CRR", DateOnly.FromDateTime(new DateTime(2020, 5, 1))) }));
                Write(roaming.FederalDistrictInformation, new FederalDistrictInformation { DutyDistrict = FederalDistricts.NewYorkSouthern, DutyStation = "Manhattan", TourOfDuty = true });
                Write(roaming.TaxIdentifiers, new TaxIdentifiers("A1", "123-45-6789", "12-3456789"));
                Write(roaming.TimeAttendance, new RoamingTimeAttendance("Atlanta"));
                Write(roaming.AO44InvoiceOptions, new AO44InvoiceOptions(AddressKind.Business, new SignatureOptions(SignatureDateKind.Delivery, "/s/ R"), "Transcript", AO44TaxIdKind.EIN, CaseKind.Civil, true, 0.07m, TaxRoundingMethod.Up));
                Write(roaming.CJA24VoucherOptions, new CJA24VoucherOptions(AddressKind.Business, CaseKind.Civil, new SignatureOptions(SignatureDateKind.Today, "R"), "CJA", CJA24TaxIdKind.AOEmployeeId));
                Write(roaming.SF1034VoucherOptions, new SF1034VoucherOptions(AddressKind.Business, CaseKind.Civil, "SF", new SF1034AttorneyPayeeInfo("A", "B", "C", "D", "E", "F"), new SF1034DefenderPayeeInfo("G", "H", "I", "J", "K", "L", "M")));
                Write(roaming.PrivateInvoiceOptions, new PrivateInvoiceOptions(AddressKind.Business, "Private", 0.05m));
            }

            using (var context = builder.GetInstance())
            {
                var roaming = context.RoamingContext;
                var personal = roaming.PersonalContact.Read();
                Assert.Equal("EVALUATION USER, RMR", personal.Display.DisplayName.Value);
                // The phone was written with spaces; Digits gives only its digits, so the stored
                // form is kept separate from the formatting.
                Assert.Equal((State.GA, "4045550100"), (personal.Address.State.Value, personal.Address.Phone.Value.Digits));
                Assert.Equal(("Example Business", "Owner"), (roaming.BusinessContact.Read().Display.Name.Value, roaming.BusinessContact.Read().Display.Title.Value));
                var certification = Assert.Single(roaming.CertificationCollection.Read().Certifications);
                Assert.Equal(("CRR", "2020-05-01"), (certification.Name.Value, certification.Date.Value.ToString()));
                // The district is written as an enum value and read back as an object whose Code
                // is the short district code.
                Assert.Equal("NYSD", roaming.FederalDistrictInformation.Read().DutyDistrict.Value.Code);
                Assert.Equal("12-3456789", roaming.TaxIdentifiers.Read().EIN.Value);
                Assert.Equal("Atlanta", roaming.TimeAttendance.Read().DefaultCity.Value);
                var ao44 = roaming.AO44InvoiceOptions.Read();
                Assert.Equal((SignatureDateKind.Delivery, AO44TaxIdKind.EIN, 0.07m, TaxRoundingMethod.Up), (ao44.SignatureOptions.SignatureDateKind.Value, ao44.TaxIdKind.Value, ao44.TaxRate.Value, ao44.TaxRoundingMethod.Value));
                Assert.Equal(CJA24TaxIdKind.AOEmployeeId, roaming.CJA24VoucherOptions.Read().TaxIdKind.Value);
                Assert.Equal("M", roaming.SF1034VoucherOptions.Read().DefenderPayeeInfo.AccountingClassificationCode.Value);
                Assert.Equal(0.05m, roaming.PrivateInvoiceOptions.Read().TaxRate.Value);
            }
        }

        [Fact]
        public void AuthorizationProfileRoundTripsAndAnExpiredOneIsNotValid()
        {
            using var folder = new DataFolder();
            // Both dates lie in the past, so this profile has already run out.
            var expired = new AuthorizationProfile("Ann", "B", "Lee", "Lee Reporting", DateTimeOffset.Now.AddYears(-2), DateTimeOffset.Now.AddDays(-1), false, LicenseRole.Federal);
            folder.AuthStore().Commit(expired);

            // A second store instance over the same file makes the read come from the file, not
            // from the store that committed.
            var store = folder.AuthStore();
            var read = store.GetRealInstance();
            // FullName joins the three name parts with single spaces.
            Assert.Equal(("Ann B Lee", false, LicenseRole.Federal), (read.FullName, read.IsTrial, read.LicenseRole));
            Assert.False(read.IsValid);
            // For this expired profile, GetInstance returns the store's built-in default profile
            // while GetRealInstance still returns the stored one.
            Assert.Equal("Evaluation User", store.GetInstance().FullName);
        }
    }
}
