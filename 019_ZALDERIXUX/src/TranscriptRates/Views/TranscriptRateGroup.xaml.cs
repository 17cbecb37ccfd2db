/*
 * Gives a rate group view model four callbacks: open the rename popup, show the schedule editor as
 * a modal dialog, refit the schedule list columns after the list changes, and confirm a schedule
 * deletion. The first delegate passed to AttachViewModel installs them and sizes the columns once
 * straight away. The second clears all four, so a view model that is no longer attached cannot
 * call back into this control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ZALDERIX.UX.Controls;
using ZALDERIX.UX.TranscriptRates.ViewModels;
using MessageBox = System.Windows.Forms.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace ZALDERIX.UX.TranscriptRates.Views;

public partial class TranscriptRateGroup : UserControl {

   public TranscriptRateGroup() {
      this.InitializeComponent();

      this.AttachViewModel<TranscriptRateGroupViewModel>(
         vm => {
            vm.OnRenameTranscriptRateGroup = this.OnRenameTranscriptGroupCallback;
            vm.OnCreateOrEditTranscriptRateSchedule = this.OnCreateOrEditTranscriptRateScheduleCallback;
            vm.OnRateScheduleListUpdated = this.ResizeRateScheduleListViewColumns;
            vm.ConfirmDeleteItem = this.OnConfirmDeleteItem;
            this.ResizeRateScheduleListViewColumns();
         },
         vm => {
            vm.OnRenameTranscriptRateGroup = null;
            vm.OnCreateOrEditTranscriptRateSchedule = null;
            vm.OnRateScheduleListUpdated = null;
            vm.ConfirmDeleteItem = null;
         }
      );
   }

   /// <summary>
   /// Returns true only when the user picks Yes; No is the default button, so pressing Enter keeps
   /// the schedule.
   /// </summary>
   bool OnConfirmDeleteItem(string scheduleName) {
      var parentWindow = this.FindUXWindow();
      return MessageBox.Show(
         owner: parentWindow,
         text: $"Are you sure you want to delete schedule '{scheduleName}'?\n\nThis cannot be undone.",
         caption: parentWindow.Title,
         buttons: MessageBoxButtons.YesNo,
         icon: MessageBoxIcon.Warning,
         defaultButton: MessageBoxDefaultButton.Button2
      ) == DialogResult.Yes;
   }

   /// <summary>
   /// Setting each width to 0 and then to NaN forces a real change, so every GridView column
   /// measures its auto width again against its current content; setting NaN alone would do nothing
   /// on a column that is already NaN. Dispatcher.Invoke lets the callback arrive from a thread
   /// other than the UI thread.
   /// </summary>
   void ResizeRateScheduleListViewColumns() {
      this.Dispatcher.Invoke(() => {
         foreach (GridViewColumn c in ((GridView)this.rateSchedulesListView.View).Columns) {
            c.Width = 0;
            c.Width = double.NaN;
         }
      });
   }

   void OnCreateOrEditTranscriptRateScheduleCallback(CreateOrEditTranscriptRateScheduleViewModel vm)
      => new CreateOrEditTranscriptRateScheduleWindow { DataContext = vm }
         .ShowDialog(this);

   /// <summary>
   /// The popup is a resource looked up from the hyperlink's parent element. It is given the rename
   /// view model as its data, anchored to that element and then opened.
   /// </summary>
   void OnRenameTranscriptGroupCallback(RenameTranscriptRateGroupViewModel vm) {
      FrameworkElement renamePopupButton = (FrameworkElement)this.renameGroupHyperlink.Parent;
      UXPopup renameGroupPopup = (UXPopup)renamePopupButton.FindResource("renameGroupPopup");
      renameGroupPopup.DataContext = vm;
      renameGroupPopup.PlacementTarget = renamePopupButton;
      renameGroupPopup.IsOpen = true;
   }

}
