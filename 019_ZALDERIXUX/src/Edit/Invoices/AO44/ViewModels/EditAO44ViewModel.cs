/*
 * Editor view model for an AO44 invoice that builds the master form and a toolbar whose save and
 * cancel commands close the host window. The master receives an observable of whether the editor
 * is in Edit mode, and its pricing/payment part uses that flag. Load must be called to set the
 * mode and fill the master from an invoice before the commands are useful. Save refuses to close
 * while a payment, deposit or refund section reports a missing date. Cancel asks before throwing
 * away tracked changes.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;

using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit;
using ZALDERIX.UX.Root.Invoices.ViewModels;

namespace ZALDERIX.UX.Edit.Invoices.AO44.ViewModels
{
	public sealed class EditAO44ViewModel : UXViewModel
	{
		public Common.ViewModels.ToolbarViewModel Toolbar { get; }
		public MasterViewModel Master { get; }
		EditorMode _editorMode;
		public EditorMode EditorMode
		{
			get => _editorMode;
			private set => this.RaiseAndSetIfChanged(ref _editorMode, value);
		}

		#region UserInteractions
		public UserInteraction<Unit, bool> QueryDiscardUnsavedChanges { get; } = new UserInteraction<Unit, bool>();
		public UserInteraction<string, Unit> NotifyMissingPaymentDate { get; } = new UserInteraction<string, Unit>();
		#endregion



		public EditAO44ViewModel(EditAO44HostViewModel host, DataContextBuilder dataContextBuilder)
		{
			if (host == null) { throw new ArgumentNullException(nameof(host)); }
			if (dataContextBuilder == null) { throw new ArgumentNullException(nameof(dataContextBuilder)); }



			// Because this flag follows EditorMode reactively, the mode that Load sets later still
			// reaches the master, even though the master is built here first.
			Master = new MasterViewModel(dataContextBuilder, this.WhenAnyValue(vm => vm.EditorMode, e => e == EditorMode.Edit).ToCached());

			// The checks run in the order payment, deposit, refund, so only the first missing date
			// is reported and the host stays open; the host is closed with Save only when all
			// three pass.
			var saveCommand = ReactiveCommand.CreateFromTask(async () => {
				if (Master.PricingPayment.Payment.MissingDate)
				{
					NotifyMissingPaymentDate.ViewModelShowDialog("payment");
					return;
				}
				if (Master.PricingPayment.Deposit.MissingDate)
				{
					NotifyMissingPaymentDate.ViewModelShowDialog("deposit");
					return;
				}
				if (Master.PricingPayment.Refund.MissingDate)
				{
					NotifyMissingPaymentDate.ViewModelShowDialog("refund");
					return;
				}
				await host.Close(EditorResult.Save);
			});

			var cancelCommand = ReactiveCommand.CreateFromTask(async () => {
				// With no tracked changes the editor closes at once; if the user answers no to the
				// dialog, the command returns and the editor stays open.
				if (Master.ChangeTracker.HasChanges.Value)
				{
					if (!QueryDiscardUnsavedChanges.ViewModelShowDialog(Unit.Default)) { return; }
				}
				await host.Close(EditorResult.Cancel);
			});

			Toolbar = new Common.ViewModels.ToolbarViewModel() {
				SaveAndCloseCommand = saveCommand,
				CancelCommand = cancelCommand,
			};
		}

		public void Load(EditorMode mode, AO44Invoice invoice)
		{
			if (invoice == null) { throw new ArgumentNullException(nameof(invoice)); }

			EditorMode = mode;
			Master.Load(invoice);
		}
	}
}
