/*
 * The CJA24 voucher editor: the voucher's information and pricing/payment, a save that refuses a
 * payment amount without a date, and a cancel that asks before discarding changes. Saving and
 * closing go through the editor host.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Root.Invoices.ViewModels;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    /// <summary>
    /// Wires the Save and Cancel commands into the toolbar, both ending in host.Close with a
    /// result, and exposes the two dialogs the view answers.
    /// </summary>
    public sealed class EditCJA24ViewModel : UXViewModel
    {
        public Common.ViewModels.ToolbarViewModel Toolbar { get; }
        public MasterViewModel Master { get; }

        /// <summary>
        /// Set only through Load; RaiseAndSetIfChanged raises PropertyChanged, so the WhenAnyValue
        /// handed to Master follows it.
        /// </summary>
        private EditorMode _editorMode;
        public EditorMode EditorMode
        {
            get => _editorMode;
            private set => this.RaiseAndSetIfChanged(ref _editorMode, value);
        }

        public UserInteraction<Unit, bool> QueryDiscardUnsavedChanges { get; } = new UserInteraction<Unit, bool>();
        public UserInteraction<string, Unit> NotifyMissingPaymentDate { get; } = new UserInteraction<string, Unit>();

        public EditCJA24ViewModel(EditCJA24HostViewModel host, DataContextBuilder dataContextBuilder)
        {
            if (host == null) throw new ArgumentNullException(nameof(host));
            if (dataContextBuilder == null) throw new ArgumentNullException(nameof(dataContextBuilder));

            // Master is built before any Load, so it gets the mode as an observable flag that is
            // true exactly when EditorMode is Edit, rather than as a fixed value.
            Master = new MasterViewModel(dataContextBuilder, this.WhenAnyValue(vm => vm.EditorMode, e => e == EditorMode.Edit).ToCached());

            var saveCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                // A payment amount without a date stops the save: the dialog names the payment and
                // the editor stays open.
                if (Master.PricingPayment.Payment.MissingDate)
                {
                    NotifyMissingPaymentDate.ViewModelShowDialog("payment");
                    return;
                }
                await host.Close(EditorResult.Save);
            });

            var cancelCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                // Asks only when Master's tracker reports changes. Answering no keeps the editor
                // open, and with no changes the editor closes at once.
                if (Master.ChangeTracker.HasChanges.Value)
                {
                    if (!QueryDiscardUnsavedChanges.ViewModelShowDialog(Unit.Default)) return;
                }
                await host.Close(EditorResult.Cancel);
            });

            Toolbar = new Common.ViewModels.ToolbarViewModel
            {
                SaveAndCloseCommand = saveCommand,
                CancelCommand = cancelCommand,
            };
        }

        public void Load(EditorMode mode, CJA24Voucher voucher)
        {
            if (voucher == null) throw new ArgumentNullException(nameof(voucher));

            // The mode is set before the voucher loads, so Master's edit flag is already current
            // while the voucher loads.
            EditorMode = mode;
            Master.Load(voucher);
        }
    }
}
