/*
 * Code-behind for the hearing editor that gives its HearingViewModel two callbacks, one opening
 * the saved cities view and one the saved hearing types view.
 */
using System.Windows.Controls;
using ZALDERIX.UX.Edit.TimeAttendance.ViewModels;
using ZALDERIX.UX.Extensions;
using ZALDERIX.UX.Settings;

namespace ZALDERIX.UX.Edit.TimeAttendance.Views
{
  public partial class EditHearing : UserControl
  {
    public EditHearing()
    {
      InitializeComponent();

      this.AttachViewModel<HearingViewModel>(vm =>
      {
        // Each callback fetches a fresh view from SettingsService and shows it with this control
        // passed in.
        vm.Initialize(() => SettingsService.Instance.GetSavedCitiesView().ShowDialog(this),
                      () => SettingsService.Instance.GetSavedHearingTypesView().ShowDialog(this));
      });
    }
  }
}
