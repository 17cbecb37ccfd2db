/*
 * Builds the actions for one CJA24 voucher row: edit, copy, delete, quick pay and print. It has no
 * receipt printing. Each command calls getVoucher when it runs, so it uses the current voucher.
 * Changes are pushed as repository commands through MessengerContext.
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
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;
using ZALDERIX.UX.Print.Invoices.CJA24.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.ItemActions
{
    public sealed class CJA24ItemActionViewModel : ItemActionViewModel
    {
        public override ReactiveCommand<Unit, Unit> EditCommand { get; }
        public override ReactiveCommand<Unit, Unit> DeleteCommand { get; }
        public override ReactiveCommand<Unit, Unit> QuickPayCommand { get; }
        public override ReactiveCommand<Unit, Unit> PrintDocumentCommand { get; }

        public CopyInvoiceOptionsViewModel CopyInvoiceOptionsViewModel { get; }
        public QuickPayViewModel QuickPayViewModel { get; }

        /// <summary>
        /// queryConfirmDelete receives the voucher's invoice number and returns whether to delete.
        /// Both it and messengerContext are handed to the base class.
        /// </summary>
        public CJA24ItemActionViewModel(Func<CJA24Voucher> getVoucher, IEditorHostBuilder hostLocator, ICJA24VoucherPrintService printService, DataContextBuilder dataContextBuilder, MessengerContext messengerContext, Func<int, bool> queryConfirmDelete)
            : base(messengerContext, queryConfirmDelete)
        {
            if (getVoucher == null)
            {
                throw new System.ArgumentNullException(nameof(getVoucher));
            }

            if (printService == null)
            {
                throw new System.ArgumentNullException(nameof(printService));
            }

            if (dataContextBuilder == null)
            {
                throw new System.ArgumentNullException(nameof(dataContextBuilder));
            }

            // Asks for confirmation first. Only a yes pushes the remove command, and it is sent
            // with a default cancellation token.
            DeleteCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                if (QueryConfirmDelete(getVoucher().Header.InvoiceNumber.Value))
                {
                    await MessengerContext.Push(default(System.Threading.CancellationToken), new RemoveCJA24VoucherCommand(getVoucher().Id.Value));
                }
            });

            // A CJA24 payment update sends the date and amount only, with no check number.
            QuickPayViewModel = new QuickPayViewModel(
                async self =>
                {
                    await MessengerContext.Push(default(System.Threading.CancellationToken),
                        new UpdateCJA24VoucherPaymentCommand(
                            invoiceId: getVoucher().Id.Value,
                            self.Date,
                            self.Amount
                        ));
                });

            // Fills QuickPayViewModel from the voucher's current payment. The callback above sends
            // the update.
            QuickPayCommand = ReactiveCommand.Create(() =>
            {
                QuickPayViewModel.Load(getVoucher().PricingPayment);
            });

            PrintDocumentCommand = ReactiveCommand.Create(() =>
            {
                using (var dataContext = dataContextBuilder.GetInstance())
                {
                    // Only the voucher options are read here with Read().
                    var options = dataContext.RoamingContext.CJA24VoucherOptions.Read();

                    // TaxIdentifiers and FederalDistrictInformation are passed as stored objects,
                    // not as Read() results. The context is disposed once PrintDocument returns.
                    printService.PrintDocument(
                        new PrepareCJA24VoucherOptions(
                            getVoucher(),
                            options,
                            dataContext.RoamingContext.TaxIdentifiers,
                            dataContext.RoamingContext.FederalDistrictInformation,
                            dataContextBuilder)
                    );
                }
            });

            EditCommand = ReactiveCommand.Create(() =>
            {
                // Opens a CJA24 voucher editor host on the stored voucher's id.
                hostLocator.CreateCJA24VoucherHost().LoadExisting(getVoucher().Id.Value);
            });

            // The id delegate is evaluated only when a copy is made, not at construction.
            CopyInvoiceOptionsViewModel = new CopyInvoiceOptionsViewModel(
                hostLocator,
                () => getVoucher().Id.Value);
        }
    }
}
