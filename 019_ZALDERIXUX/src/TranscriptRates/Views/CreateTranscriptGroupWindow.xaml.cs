/*
 * Connects the group view model's empty-name validation callback to a modal error box owned by
 * this window, with the window title as its caption.
 */
using System.Windows;
using ZALDERIX.UX.TranscriptRates.ViewModels;

namespace ZALDERIX.UX.TranscriptRates.Views;

public partial class CreateTranscriptGroupWindow {

   public CreateTranscriptGroupWindow() {
      this.InitializeComponent();

      this.AttachViewModel<CreateTranscriptRateGroupViewModel>(
         vm => vm.OnValidationErrorNameIsEmpty = () => MessageBox.Show(
            owner: this,
            messageBoxText: "You must provide a name for the group.",
            caption: this.Title,
            button: MessageBoxButton.OK,
            icon: MessageBoxImage.Hand
         )
      );
   }
}
