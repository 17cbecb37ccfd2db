/*
 * Code-behind for the firm editor view: whenever an EditFirmViewModel becomes its DataContext, it
 * supplies a callback that shows validation messages in an error message box titled "Could Not
 * Save".
 */
using System.Windows.Controls;

using ZALDERIX.UX.Edit.Firms.ViewModels;

namespace ZALDERIX.UX.Edit.Firms.Views {
    public partial class EditFirm : UserControl {
        public EditFirm() {
            InitializeComponent();

            DataContextChanged += (s, e) => {
                if (e.NewValue is EditFirmViewModel vm) {
                    vm.Initialize(ShowValidationError);
                }
            };
        }

        private void ShowValidationError(string message) {
            _ = System.Windows.MessageBox.Show(message, "Could Not Save", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }
    }
}
