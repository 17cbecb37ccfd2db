/*
 * Runs one add, update, pay and remove round trip for each of the four invoice kinds through a
 * shared table of delegates, so a single theory covers every kind. Each step pushes a command
 * through RepositoryHost and then reads the invoice back with a fresh query, so the stored state
 * is checked and not just the in-memory object. A separate fact checks the date rule of a payment
 * command.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Repository.Queries;

namespace ZALDERIX.Tests.Services.Repository
{
    public class InvoiceCommandTests
    {
        /// <summary>
        /// Bundles, for each invoice kind, how to create a blank invoice, load one by id and build
        /// its add, update, payment and removal commands, so the test body needs no kind-specific
        /// types.
        /// </summary>
        public sealed record Kind(
            Func<IInvoiceQueryRepository, InvoiceNumberProviderOptions, Task<IInvoice>> New,
            Func<IInvoiceQueryRepository, int, Task<IInvoice>> Get,
            Func<IInvoice, IRepositoryCommand> Add,
            Func<IInvoice, IRepositoryCommand> Update,
            Func<int, DateTime?, Money, IRepositoryCommand> Pay,
            Func<int, IRepositoryCommand> Remove);

        /// <summary>
        /// Keyed by the names in the theory's InlineData. The Add and Update delegates cast the
        /// IInvoice to the concrete type, so pairing a kind with another kind's invoice throws
        /// InvalidCastException. The AO44 and Private payment commands take an extra string
        /// argument that the voucher kinds do not.
        /// </summary>
        private static readonly Dictionary<string, Kind> Kinds = new()
        {
            ["AO44"] = new(async (q, n) => (await q.CreateNewAO44(n)).Value, async (q, id) => await q.GetAO44(id),
                i => new AddAO44InvoiceCommand((AO44Invoice)i), i => new UpdateAO44InvoiceCommand((AO44Invoice)i),
                (id, d, m) => new UpdateAO44InvoicePaymentCommand(id, "1001", d, m), id => new RemoveAO44InvoiceCommand(id)),
            ["CJA24"] = new(async (q, n) => (await q.CreateNewCJA24(n)).Value, async (q, id) => await q.GetCJA24(id),
                i => new AddCJA24VoucherCommand((CJA24Voucher)i), i => new UpdateCJA24VoucherCommand((CJA24Voucher)i),
                (id, d, m) => new UpdateCJA24VoucherPaymentCommand(id, d, m), id => new RemoveCJA24VoucherCommand(id)),
            ["SF1034"] = new(async (q, n) => (await q.CreateNewSF1034(n)).Value, async (q, id) => await q.GetSF1034(id),
                i => new AddSF1034VoucherCommand((SF1034Voucher)i), i => new UpdateSF1034VoucherCommand((SF1034Voucher)i),
                (id, d, m) => new UpdateSF1034VoucherPaymentCommand(id, d, m), id => new RemoveSF1034VoucherCommand(id)),
            ["Private"] = new(async (q, n) => (await q.CreateNewPrivate(n)).Value, async (q, id) => await q.GetPrivate(id),
                i => new AddPrivateInvoiceCommand((PrivateInvoice)i), i => new UpdatePrivateInvoiceCommand((PrivateInvoice)i),
                (id, d, m) => new UpdatePrivateInvoicePaymentCommand(id, "1001", d, m), id => new RemovePrivateInvoiceCommand(id)),
        };

        /// <summary>
        /// The seed callback supplies the number used when no invoice exists yet. The new-year
        /// callback throws, so any test that unexpectedly triggers the year prompt fails instead of
        /// getting an answer.
        /// </summary>
        public static InvoiceNumberProviderOptions FirstNumber(int first) => new(
            _ => throw new InvalidOperationException("No new year expected."),
            () => Task.FromResult(Optional.Some(new InvoiceNumberProviderSeedOptions(first))));

        [Theory]
        [InlineData("AO44")]
        [InlineData("CJA24")]
        [InlineData("SF1034")]
        [InlineData("Private")]
        public async Task InvoiceIsAddedUpdatedPaidAndRemoved(string name)
        {
            using var host = new RepositoryHost();
            var kind = Kinds[name];
            // The store is empty, so the number comes from the seed: 20250001, which is checked
            // after the reload below.
            var invoice = await kind.New(host.Queries, FirstNumber(20250001));
            invoice.Client.Name.Value = "Ann Lee";
            await host.Push(kind.Add(invoice));
            // Add writes the generated key back into the object it was given, and later steps
            // address the invoice by this id.
            Assert.NotEqual(0, invoice.Id);

            var saved = await kind.Get(host.Queries, invoice.Id);
            Assert.Equal((20250001, "Ann Lee"), (saved.Header.InvoiceNumber.Value, saved.Client.Name.Value));
            saved.Client.Name.Value = "Bo Chan";
            // The update is made on the reloaded copy, and the payment is then set by id alone.
            // The final read checks that both changes survived together.
            await host.Push(kind.Update(saved));
            await host.Push(kind.Pay(invoice.Id, new DateTime(2025, 2, 3), Money.FromDecimal(12.5m)));

            var paid = await kind.Get(host.Queries, invoice.Id);
            var payment = paid.PricingPayment.PaymentScheme.Payment;
            Assert.Equal(("Bo Chan", new DateTime(2025, 2, 3), 12.5m), (paid.Client.Name.Value, payment.Date.Value, (decimal)payment.Amount.Value));

            await host.Push(kind.Remove(invoice.Id));
            // After removal the query returns null rather than throwing.
            Assert.Null(await kind.Get(host.Queries, invoice.Id));
        }

        [Fact]
        public void PaymentWithoutDateIsRefused()
        {
            // A non-zero amount needs a date, while a zero amount is accepted with a null date,
            // which the command keeps as null.
            Assert.Throws<ArgumentException>(() => new UpdateSF1034VoucherPaymentCommand(1, null, Money.FromDecimal(5m)));
            Assert.Null(new UpdateSF1034VoucherPaymentCommand(1, null, Money.Zero).Date);
        }
    }
}
