/*
 * Checks how the invoice query repository builds new invoices: which saved options become
 * defaults, how the next invoice number is chosen against a fixed clock when the year changes, and
 * what a duplicate takes from its source. Each test starts from an empty RepositoryHost store. It
 * seeds that store either through the roaming option stores or by saving AO44 invoices with a
 * chosen number and order date.
 */
using System;
using System.Threading.Tasks;
using DynamicData.Kernel;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Repository.Queries;
using static ZALDERIX.Services.Repository.Queries.InvoiceNumberProviderNewYearOptions;

namespace ZALDERIX.Tests.Services.Repository.Queries
{
    public class InvoiceQueryRepositoryTests
    {
        /// <summary>
        /// Saves an AO44 invoice with an exact number and order date, overriding whatever number
        /// the repository assigned. The returned object carries the id set by the add command.
        /// </summary>
        private static async Task<AO44Invoice> AddAO44(RepositoryHost host, int number, DateTime orderDate)
        {
            var invoice = (await host.Queries.CreateNewAO44(InvoiceCommandTests.FirstNumber(number))).Value;
            invoice.Header.InvoiceNumber.Value = number;
            invoice.Header.OrderDate.Value = orderDate;
            await host.Push(new AddAO44InvoiceCommand(invoice));
            return invoice;
        }

        [Fact]
        public async Task NewInvoicesTakeTheSavedDefaults()
        {
            using var host = new RepositoryHost();
            // The options are written inside their own context, which is disposed before the
            // repository creates any invoice, so the repository sees them only through what that
            // context stored.
            using (var context = host.Builder.GetInstance())
            {
                var roaming = context.RoamingContext;
                ((IPersistenceStore<AO44InvoiceOptions>)roaming.AO44InvoiceOptions).Write(new AO44InvoiceOptions(AddressKind.Personal, new SignatureOptions(), "", AO44TaxIdKind.None, CaseKind.Civil, false, 0.05m, TaxRoundingMethod.Nearest));
                ((IPersistenceStore<PrivateInvoiceOptions>)roaming.PrivateInvoiceOptions).Write(new PrivateInvoiceOptions(AddressKind.Personal, "", 0.07m));
                // The duty district is stored as a roaming setting, and the new AO44 invoice is
                // expected to carry the code for that district.
                roaming.RoamingStore.Set(RoamingOptions.FederalDistrictInformation.DutyDistrict, FederalDistricts.GeorgiaNorthern);
            }

            var ao44 = (await host.Queries.CreateNewAO44(InvoiceCommandTests.FirstNumber(1))).Value;
            var privateInvoice = (await host.Queries.CreateNewPrivate(InvoiceCommandTests.FirstNumber(1))).Value;

            // Each kind reads the tax rate from its own options: 0.05 for AO44 and 0.07 for
            // Private.
            Assert.Equal((CaseKind.Civil, 0.05m, "GAND"), (ao44.Info.CaseKind.Value, ao44.PricingPayment.PricingScheme.SalesTaxRate.Value, ao44.Info.DutyDistrictCode.Value));
            Assert.Equal(0.07m, privateInvoice.PricingPayment.PricingScheme.SalesTaxRate.Value);
        }

        [Theory]
        [InlineData(null, null, 500)] // no invoice yet: the first number is asked for
        [InlineData(20250007, null, 20250008)] // same year: nothing is asked
        [InlineData(20240007, IncrementOptions.PlusOne, 20250008)]
        [InlineData(20240007, IncrementOptions.ResetToOne, 20250001)]
        [InlineData(20240007, IncrementOptions.DoNothing, 20240008)]
        [InlineData(20240007, null, null)] // new year, question dismissed
        public async Task NextNumberFollowsTheNewYearRule(int? latest, IncrementOptions? answer, int? expected)
        {
            using var host = new RepositoryHost();
            // The saved order year is the number divided by 10000, so 20240007 is dated in the
            // year before the fixed clock and 20250007 in the same year.
            if (latest is int number)
                await AddAO44(host, number, new DateTime(number / 10000, 6, 1));
            // A repository with a fixed clock, separate from host.Queries, so the year comparison
            // does not depend on when the test runs.
            var queries = new InvoiceQueryRepository(host.Builder, () => new DateTime(2025, 1, 10));
            // The year callback returns the row's answer or None, and the seed is always 500. The
            // same-year row leaves the answer null, so consulting the callback would yield no
            // invoice; the expected 20250008 shows it is not asked.
            var options = new InvoiceNumberProviderOptions(
                _ => Task.FromResult(answer is IncrementOptions a ? Optional.Some(new InvoiceNumberProviderNewYearOptions(a)) : Optional<InvoiceNumberProviderNewYearOptions>.None),
                () => Task.FromResult(Optional.Some(new InvoiceNumberProviderSeedOptions(500))));

            // A CJA24 number follows the latest AO44 number, so numbering is shared across kinds.
            // Traced from 20240007: PlusOne gives 20250008, ResetToOne gives 20250001, DoNothing
            // gives 20240008, and a dismissed prompt leaves the result empty.
            var created = await queries.CreateNewCJA24(options);

            Assert.Equal(expected, created.HasValue ? created.Value.Header.InvoiceNumber.Value : null);
        }

        [Fact]
        public async Task DuplicateCopiesWhatTheOptionsSelect()
        {
            using var host = new RepositoryHost();
            // Source number 20250003 is in the clock's year, so the copy takes 20250004 without a
            // year prompt, which FirstNumber's callback would turn into an exception.
            var source = await AddAO44(host, 20250003, new DateTime(2025, 1, 2));
            source.Info.Client.Name.Value = "Ann Lee";
            source.Info.CaseHeader.CaseNumber.Value = "1:25-cr-4";
            await host.Push(new UpdateAO44InvoiceCommand(source));
            var options = new CopyInvoiceOptions();
            // Only the client flag is set explicitly, yet the case number is still expected on the
            // copy.
            options.Client.Value = true;

            var queries = new InvoiceQueryRepository(host.Builder, () => new DateTime(2025, 1, 10));
            // Duplicates an AO44 invoice into a Private invoice by source id.
            var copy = (await queries.DuplicateNewPrivate(source.Id.Value, InvoiceCommandTests.FirstNumber(1), options)).Value;

            Assert.Equal((20250004, "Ann Lee", "1:25-cr-4"), (copy.Header.InvoiceNumber.Value, copy.Info.Client.Name.Value, copy.Info.CaseHeader.CaseNumber.Value));
            // The order date is not taken over from the source.
            Assert.NotEqual(source.Header.OrderDate.Value, copy.Header.OrderDate.Value);
        }
    }
}
