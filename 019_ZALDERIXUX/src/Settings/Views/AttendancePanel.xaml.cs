/*
 * Connects each saved-item list on the attendance view model to its own editor window. The editor
 * gets the item's view model as its DataContext and opens as a dialog over this panel.
 */
using System.Windows.Controls;
using ZALDERIX.UX.Settings.ViewModels;
using ZALDERIX.UX.Settings.Views.AttendancePanelViews;

namespace ZALDERIX.UX.Settings.Views
{
    public partial class AttendancePanel : UserControl
    {
        public AttendancePanel()
        {
            InitializeComponent();

            // The callback gets the panel's view model and sets the three OnShowEditor delegates
            // on it.
            this.AttachViewModel<AttendancePanelViewModel>(vm =>
            {
                vm.SavedCitiesViewModel.OnShowEditor = evm => new EditCity { DataContext = evm }.ShowDialog(this);
                vm.SavedJudgesViewModel.OnShowEditor = evm => new EditJudge { DataContext = evm }.ShowDialog(this);
                vm.SavedHearingTypesViewModel.OnShowEditor = evm => new EditHearingType { DataContext = evm }.ShowDialog(this);
            }, null);
        }
    }
}
