/*
 * Hosts the private invoice editor: it builds a MasterViewModel for the invoice data and a toolbar
 * whose save and cancel commands end by closing the host with a result. Save is refused with a
 * dialog while the deposit, refund or payment section reports a missing date. Cancel asks the user
 * for confirmation only when the master's change tracker reports changes. Load must follow
 * construction to set the mode and fill the master.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.UX.Root.Invoices.ViewModels;

namespace ZALDERIX.UX.Edit.Invoices.Private.ViewModels
{
	public sealed class EditPrivateViewModel : UXViewModel
	{
		public ToolbarViewModel Toolbar { get; }

		EditorMode _editorMode;
		public EditorMode EditorMode
		{
			get => _editorMode;
			set => this.RaiseAndSetIfChanged(ref _editorMode, value);
		}

		public MasterViewModel Master { get; }
		public UserInteraction<Unit, Boolean> QueryDiscardUnsavedChanges { get; } = new UserInteraction<Unit, Boolean>();
		public UserInteraction<String, Unit> NotifyMissingPaymentDate { get; } = new UserInteraction<String, Unit>();

		public EditPrivateViewModel(EditPrivateHostViewModel host, DataContextBuilder dataContextBuilder)
		{
			if (host == null) throw new ArgumentNullException(nameof(host));
			if (dataContextBuilder == null) throw new ArgumentNullException(nameof(dataContextBuilder));

			Master = new MasterViewModel(dataContextBuilder);

			var saveCommand = ReactiveCommand.CreateFromTask(async () =>
			{
				// Checks run in the order deposit, refund, payment, and only the first missing
				// date is reported, so a second gap shows up only on the next save attempt.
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

				if (Master.PricingPayment.Payment.MissingDate)
				{
					NotifyMissingPaymentDate.ViewModelShowDialog("payment");
					return;
				}

				// Only the result is passed to the host; this command does not write the invoice
				// itself.
				await host.Close(EditorResult.Save);
			});

			var cancelCommand = ReactiveCommand.CreateFromTask(async () =>
			{
				if (Master.ChangeTracker.HasChanges.Value)
				{
					// A false answer returns without closing, so the user keeps editing with their
					// changes intact.
					if (!QueryDiscardUnsavedChanges.ViewModelShowDialog(Unit.Default))
					{
						return;
					}
				}

				await host.Close(EditorResult.Cancel);
			});

			Toolbar = new ToolbarViewModel()
			{
				SaveAndCloseCommand = saveCommand,
				CancelCommand = cancelCommand,
			};
		}

		public void Load(EditorMode mode, PrivateInvoice invoice)
		{
			if (invoice == null) throw new ArgumentNullException(nameof(invoice));

			EditorMode = mode;

			Master.Load(invoice);
		}
	}
}
