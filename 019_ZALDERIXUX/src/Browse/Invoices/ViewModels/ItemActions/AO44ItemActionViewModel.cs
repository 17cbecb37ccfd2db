/*
 * Builds the actions for one AO44 invoice row: edit, copy, delete, quick pay, print the document,
 * and print attorney and clerk receipts. Each command calls getInvoice when it runs, so it acts on
 * whatever invoice the delegate returns at that moment. Changes are pushed as repository commands
 * through MessengerContext with a default token, so they cannot be cancelled from here. Each print
 * opens its own data context for stored settings and disposes it when the print call returns.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;

using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.ReportGen;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;
using ZALDERIX.UX.Print.Invoices.AO44.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.ItemActions
{
    public sealed class AO44ItemActionViewModel : ItemActionViewModel
    {
        public override ReactiveCommand<Unit, Unit> EditCommand { get; }
        public override ReactiveCommand<Unit, Unit> DeleteCommand { get; }
        public override ReactiveCommand<Unit, Unit> QuickPayCommand { get; }
        public override ReactiveCommand<Unit, Unit> PrintDocumentCommand { get; }
        public ReactiveCommand<Unit, Unit> PrintAttorneyReceipt { get; }
        public ReactiveCommand<Unit, Unit> PrintClerkReceipt { get; }

        public CopyInvoiceOptionsViewModel CopyInvoiceOptionsViewModel { get; }
        public QuickPayViewModel QuickPayViewModel { get; }

        /// <summary>
        /// queryConfirmDelete gets the invoice number and returns whether to delete. It and
        /// messengerContext go to the base class, which exposes them as QueryConfirmDelete and
        /// MessengerContext.
        /// </summary>
        public AO44ItemActionViewModel(Func<AO44Invoice> getInvoice, IEditorHostBuilder hostLocator, IAO44InvoicePrintService printService, DataContextBuilder dataContextBuilder, MessengerContext messengerContext, Func<int, bool> queryConfirmDelete)
            : base(messengerContext, queryConfirmDelete)
        {
            if (getInvoice == null)
            {
                throw new System.ArgumentNullException(nameof(getInvoice));
            }

            if (hostLocator == null)
            {
                throw new System.ArgumentNullException(nameof(hostLocator));
            }

            if (printService == null)
            {
                throw new System.ArgumentNullException(nameof(printService));
            }

            if (dataContextBuilder == null)
            {
                throw new System.ArgumentNullException(nameof(dataContextBuilder));
            }

            EditCommand = ReactiveCommand.Create(() =>
            {
                // Opens a new AO44 editor host and loads the stored invoice by its id.
                hostLocator.CreateAO44InvoiceHost().LoadExisting(getInvoice().Id.Value);
            });

            // The copy view model gets a delegate rather than an id, so it reads the id only when
            // a copy is made.
            CopyInvoiceOptionsViewModel = new CopyInvoiceOptionsViewModel(
                hostLocator,
                () => getInvoice().Id.Value);

            // If the user declines, nothing is pushed and the command finishes normally.
            DeleteCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                if (QueryConfirmDelete(getInvoice().Header.InvoiceNumber.Value))
                {
                    await MessengerContext.Push(default(System.Threading.CancellationToken), new RemoveAO44InvoiceCommand(getInvoice().Id.Value));
                }
            });

            // The callback receives the quick-pay view model itself. An AO44 payment update
            // carries a check number, date and amount.
            QuickPayViewModel = new QuickPayViewModel(
                async self =>
                {
                    await MessengerContext.Push(default(System.Threading.CancellationToken),
                        new UpdateAO44InvoicePaymentCommand(
                            invoiceId: getInvoice().Id.Value,
                            self.CheckNumber,
                            self.Date,
                            self.Amount
                        ));
                });

            // Only loads the invoice's current payment into QuickPayViewModel. Saving happens in
            // the callback given to it above.
            QuickPayCommand = ReactiveCommand.Create(() =>
            {
                QuickPayViewModel.Load(getInvoice().PricingPayment);
            });

            PrintDocumentCommand = ReactiveCommand.Create(() =>
            {
                // The context is disposed as soon as PrintDocument returns.
                using (var dataContext = dataContextBuilder.GetInstance())
                {
                    var options = dataContext.RoamingContext.AO44InvoiceOptions.Read();

                    // The options, tax identifiers and district information are read from the
                    // roaming context. The builder is passed along too.
                    printService.PrintDocument(
                        new PrepareAO44InvoiceOptions(
                            getInvoice(),
                            options,
                            dataContext.RoamingContext.TaxIdentifiers.Read(),
                            dataContext.RoamingContext.FederalDistrictInformation.Read(),
                            dataContextBuilder)
                    );
                }
            });

            // The call is awaited inside the using block, so the context stays open until the
            // receipt print finishes. PersonalContact and FederalDistrictInformation are passed as
            // they are, not as Read() results.
            PrintAttorneyReceipt = ReactiveCommand.CreateFromTask(async () =>
            {
                using (var dataContext = dataContextBuilder.GetInstance())
                {
                    await printService.PrintAttorneyReceipt(
                        new ReceiptReportOptions(
                            getInvoice(),
                            dataContext.RoamingContext.PersonalContact,
                            dataContext.RoamingContext.FederalDistrictInformation
                        ));
                }
            });

            // Takes the same inputs as the attorney receipt and differs only in the print service
            // method it calls.
            PrintClerkReceipt = ReactiveCommand.CreateFromTask(async () =>
            {
                using (var dataContext = dataContextBuilder.GetInstance())
                {
                    await printService.PrintClerkReceipt(
                        new ReceiptReportOptions(
                            getInvoice(),
                            dataContext.RoamingContext.PersonalContact,
                            dataContext.RoamingContext.FederalDistrictInformation
                        ));
                }
            });
        }
    }
}
