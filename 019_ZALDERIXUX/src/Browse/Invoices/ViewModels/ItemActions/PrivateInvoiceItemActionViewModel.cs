/*
 * Builds the actions for one private invoice row: edit, copy, delete, quick pay and print. Each
 * command calls getInvoice when it runs, so it uses the current invoice. Updates and removals go
 * through MessengerContext with a default cancellation token. Printing opens a short-lived data
 * context and reads the stored contacts, options and tax identifiers.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;

using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;
using ZALDERIX.UX.Print.Invoices.Private.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.ItemActions
{
    public sealed class PrivateInvoiceItemActionViewModel : ItemActionViewModel
    {
        public override ReactiveCommand<Unit, Unit> EditCommand { get; }
        public override ReactiveCommand<Unit, Unit> DeleteCommand { get; }
        public override ReactiveCommand<Unit, Unit> QuickPayCommand { get; }
        public override ReactiveCommand<Unit, Unit> PrintDocumentCommand { get; }

        public CopyInvoiceOptionsViewModel CopyInvoiceOptionsViewModel { get; }
        public QuickPayViewModel QuickPayViewModel { get; }

        /// <summary>
        /// queryConfirmDelete is given the invoice number and returns whether to delete. It and
        /// messengerContext are forwarded to the base class.
        /// </summary>
        public PrivateInvoiceItemActionViewModel(Func<PrivateInvoice> getInvoice, IEditorHostBuilder hostLocator, IPrivateInvoicePrintService printService, DataContextBuilder dataContextBuilder, MessengerContext messengerContext, Func<int, bool> queryConfirmDelete)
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

            // Asks for confirmation with the invoice number. If it is declined, the command
            // completes without pushing anything.
            DeleteCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                if (QueryConfirmDelete(getInvoice().Header.InvoiceNumber.Value))
                {
                    await MessengerContext.Push(default(System.Threading.CancellationToken), new RemovePrivateInvoiceCommand(getInvoice().Id.Value));
                }
            });

            // Returns the Push task directly instead of awaiting it in an async lambda; a caller
            // that awaits gets the same result. The update carries a check number, date and
            // amount.
            QuickPayViewModel = new QuickPayViewModel(
                self => MessengerContext.Push(default(System.Threading.CancellationToken),
                    new UpdatePrivateInvoicePaymentCommand(
                        invoiceId: getInvoice().Id.Value,
                        self.CheckNumber,
                        self.Date,
                        self.Amount
                    )));

            // Only loads the current payment into QuickPayViewModel. Saving is done by the
            // callback above.
            QuickPayCommand = ReactiveCommand.Create(() =>
            {
                QuickPayViewModel.Load(getInvoice().PricingPayment);
            });

            PrintDocumentCommand = ReactiveCommand.Create(() =>
            {
                // Every setting is read inside this block, and the context is disposed after
                // PrintDocument returns.
                using (var dataContext = dataContextBuilder.GetInstance())
                {
                    var options = dataContext.RoamingContext.PrivateInvoiceOptions.Read();

                    // A private invoice is prepared with the personal and business contacts and
                    // the tax identifiers. No federal district information is passed.
                    printService.PrintDocument(
                        new PreparePrivateInvoiceOptions(
                            getInvoice(),
                            dataContext.RoamingContext.PersonalContact.Read(),
                            dataContext.RoamingContext.BusinessContact.Read(),
                            options,
                            dataContext.RoamingContext.TaxIdentifiers.Read(),
                            dataContextBuilder)
                    );
                }
            });

            EditCommand = ReactiveCommand.Create(() =>
            {
                // Opens a private invoice editor host and loads the stored invoice by id.
                hostLocator.CreatePrivateInvoiceHost().LoadExisting(getInvoice().Id.Value);
            });

            // The copy view model reads the id through the delegate when a copy is made.
            CopyInvoiceOptionsViewModel = new CopyInvoiceOptionsViewModel(
                hostLocator,
                () => getInvoice().Id.Value);
        }
    }
}
