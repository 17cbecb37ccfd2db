using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZALDERIX.UX.Edit.TimeAttendance.ViewModels;
using ZALDERIX.UX.Extensions;

namespace ZALDERIX.UX.Edit.TimeAttendance.Views
{
  public partial class EditTimeAttendance : UserControl
  {
    public EditTimeAttendance()
    {
      InitializeComponent();

      // Keep focus within the hearing list while an arrow key is held down...
      hearingList.PreviewLostKeyboardFocus += (s, a) =>
      {
        if (Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down))
        {
          if (a.NewFocus is DependencyObject dp)
          {
            if (!dp.HasVisualParent((DependencyObject)s))
            {
              // If new focus is on the previous/next time buttons, stop setting focus
              // (prevent the list box chasing the time buttons while they're pressed)
              a.Handled = true;
            }
          }
        }
      };
    }

    #region Event Handlers
    private void AddAttendanceEventButton_Click(object sender, RoutedEventArgs e)
    {
      selectedHearingPresenter.DataContextChanged += SelectedHearingPresenter_DataContextChanged;

      void SelectedHearingPresenter_DataContextChanged(object s1, DependencyPropertyChangedEventArgs a1)
      {
        selectedHearingPresenter.DataContextChanged -= SelectedHearingPresenter_DataContextChanged;
        if (a1.NewValue is HearingViewModel)
        {
          selectedHearingPresenter.LayoutUpdated += SelectedHearingPresenter_LayoutUpdated;

          void SelectedHearingPresenter_LayoutUpdated(object s2, System.EventArgs a2)
          {
            // Once data context has changed, wait for first layout so we can find first focusable child
            selectedHearingPresenter.LayoutUpdated -= SelectedHearingPresenter_LayoutUpdated;

            var firstChild = selectedHearingPresenter.FindFirstFocusableChild();
            firstChild?.Focus();
          }
        }
      }
    }
    #endregion // Event Handlers
  }
}
