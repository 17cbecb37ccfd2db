/*
 * Hands the rates view model its two dialogs through Initialize. Creating a group shows the create
 * window modally and, once it closes, returns that view model's CreatedId to the caller. Deleting
 * a group asks a Yes/No question with No as the default and yields true only for Yes.
 */
using System.Windows;
using System.Windows.Forms;
using ZALDERIX.UX.Controls;
using ZALDERIX.UX.TranscriptRates.ViewModels;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ZALDERIX.UX.TranscriptRates.Views;

public partial class TranscriptRatesWindow {

   public TranscriptRatesWindow() {
      this.InitializeComponent();

      this.AttachViewModel<TranscriptRatesViewModel>(
         vm => vm.Initialize(
            onCreateTranscriptRateGroup: createVm => {
               new CreateTranscriptGroupWindow
                  { DataContext = createVm }
                  .ShowDialog(this);
               return createVm.CreatedId;
            },
            onConfirmDeleteTranscriptRateGroup: groupName => MessageBox.Show(
               owner: this,
               text: $"Are you sure you want to delete group '{groupName}'?\n\nThis cannot be undone.",
               caption: this.Title,
               buttons: MessageBoxButtons.YesNo,
               icon: MessageBoxIcon.Warning,
               defaultButton: MessageBoxDefaultButton.Button2
            ) == System.Windows.Forms.DialogResult.Yes
         )
      );
   }
}
