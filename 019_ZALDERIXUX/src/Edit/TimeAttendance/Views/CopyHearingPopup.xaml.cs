using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ZALDERIX.UX.Edit.TimeAttendance.ViewModels;
using ZALDERIX.UX.Extensions;

namespace ZALDERIX.UX.Edit.TimeAttendance.Views
{
  public partial class CopyHearingPopup : UserControl
  {
    public CopyHearingPopup()
    {
      InitializeComponent();

      this.AttachViewModel<CopyHearingOptionsViewModel>(vm =>
      {
        vm.Initialize(calendar.SelectedDates);
      });

      calendar.PreviewMouseDown += (s, a) => 
      {
        /* For some reason, sometimes the calendar will capture the mouse and the focus & 
         * it stays there, and then the "new hearing" button stays disabled even though
         * hearings are available.  The below code kind of forces losing focus which helps
         * this problem.
         */
        if (Mouse.Captured is Calendar || Mouse.Captured is CalendarItem)
        {
          Mouse.Capture(null);
        }
      };
    }
  }
}
