/*
 * Drives the SF1034 voucher editor: it builds a MasterViewModel holding the voucher's sections,
 * offers Save and Cancel on a shared toolbar, and tells the host when to close. Load supplies the
 * mode and voucher, and the mode reaches Master as a flag that is true only in Edit mode. Either
 * command can stop before closing by posting a message box through FeedbackContext.
 */
namespace ZALDERIX.UX.Edit.Invoices.SF1034.ViewModels {
   using System;
   using System.Reactive;
   using System.Reactive.Linq;
   using ReactiveUI;
   using ZALDERIX.UX.Dialog;

   public sealed class EditSF1034ViewModel : UXViewModel {
      #region properties
      public Edit.Invoices.Common.ViewModels.ToolbarViewModel Toolbar { get; }
      public MasterViewModel Master { get; }

      private EditorMode _editorMode;
      public EditorMode EditorMode {
         get => _editorMode;
         private set => this.RaiseAndSetIfChanged(ref _editorMode, value);
      }
      #endregion

      public DialogContext FeedbackContext { get; } = new DialogContext();
      public EditSF1034ViewModel(Root.Invoices.ViewModels.EditSF1034HostViewModel host, Data.DataContextBuilder dataContextBuilder) {
         if(host is null)
            throw new ArgumentNullException(nameof(host));
         if(dataContextBuilder is null)
            throw new ArgumentNullException(nameof(dataContextBuilder));

         // Master gets a live flag rather than a snapshot, so it sees the EditorMode that Load
         // sets later.
         Master = new MasterViewModel(
            dataContextBuilder,
            this.WhenAnyValue(vm => vm.EditorMode, e => e == EditorMode.Edit)
               .ToCached()
         );

         var saveCommand = ReactiveCommand.CreateFromTask(async () => {
            // A payment amount with no payment date blocks saving: only the message is shown and
            // the host stays open.
            if(Master.PricingPayment.Payment.MissingDate) {
               FeedbackContext.Post(new MessageBoxQuery(
                  "You provided a payment amount but no payment date.",
                  MessageBoxSeverity.None,
                  "Could Not Save"
               ));
               return;
            }
            await host.Close(EditorResult.Save);
         });
         var cancelCommand = ReactiveCommand.CreateFromTask(async () => {
            // With no tracked changes, the short-circuit skips the prompt and cancels at once;
            // otherwise a No answer returns before Close.
            if(Master.ChangeTracker.HasChanges.Value && FeedbackContext.Post(new MessageBoxQuery<YesNoResponse>(
               "You have unsaved changes. Cancel anyway?",
               MessageBoxSeverity.Warning,
               YesNoResponse.No
            )) == YesNoResponse.No)
               return;
            await host.Close(EditorResult.Cancel);
         });

         Toolbar = new Edit.Invoices.Common.ViewModels.ToolbarViewModel() {
            SaveAndCloseCommand = saveCommand,
            CancelCommand = cancelCommand
         };
      }

      public void Load(EditorMode mode, ZALDERIX.Domain.Models.Invoice.SF1034Voucher voucher) {
         if(voucher == null) {
            throw new ArgumentNullException(nameof(voucher));
         }
         // Set before Master.Load so the editing flag already matches the mode while the voucher
         // loads.
         this.EditorMode = mode;
         Master.Load(voucher);
      }
   }
}
