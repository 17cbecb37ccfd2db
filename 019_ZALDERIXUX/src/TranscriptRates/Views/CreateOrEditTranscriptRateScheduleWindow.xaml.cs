/*
 * Connects the schedule view model's two validation callbacks to modal error boxes owned by this
 * window and captioned with its title. One box reports a missing name and the other an end date
 * earlier than the start date.
 */
using System.Windows;
using ZALDERIX.UX.TranscriptRates.ViewModels;

namespace ZALDERIX.UX.TranscriptRates.Views;

public partial class CreateOrEditTranscriptRateScheduleWindow {

   public CreateOrEditTranscriptRateScheduleWindow() {
      this.InitializeComponent();

      this.AttachViewModel<CreateOrEditTranscriptRateScheduleViewModel>(
         vm => {
            vm.OnValidationEmptyName = () => MessageBox.Show(
               owner: this,
               messageBoxText: "You must provide a name.",
               caption: this.Title,
               button: MessageBoxButton.OK,
               icon: MessageBoxImage.Hand
            );

            vm.OnValidationErrorEndBeforeStart = () => MessageBox.Show(
               owner: this,
               messageBoxText: "The ending date cannot be before the starting date.",
               caption: this.Title,
               button: MessageBoxButton.OK,
               icon: MessageBoxImage.Hand
            );
         }
      );
   }
}
