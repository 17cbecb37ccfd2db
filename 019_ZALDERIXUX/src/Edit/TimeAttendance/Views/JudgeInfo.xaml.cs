/*
 * Code-behind for the judge info panel that gives its JudgeInfoViewModel a callback opening the
 * saved judges view.
 */
using System.Windows.Controls;
using ZALDERIX.UX.Edit.TimeAttendance.ViewModels;
using ZALDERIX.UX.Extensions;
using ZALDERIX.UX.Settings;

namespace ZALDERIX.UX.Edit.TimeAttendance.Views
{
  public partial class JudgeInfo : UserControl
  {
    public JudgeInfo()
    {
      InitializeComponent();

      this.AttachViewModel<JudgeInfoViewModel>(vm =>
      {
        // The view is fetched anew on each call.
        vm.Initialize(() => SettingsService.Instance.GetSavedJudgesView().ShowDialog(this));
      });
    }
  }
}
