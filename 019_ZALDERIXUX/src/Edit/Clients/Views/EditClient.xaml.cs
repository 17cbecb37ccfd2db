/*
 * Code-behind for the client editor view. When an EditClientViewModel becomes its DataContext, it
 * gives the view model callbacks for showing a validation error, asking whether to save a
 * duplicate client, and opening and closing a modal firm selector window. The select-firm button
 * opens the selector by itself on keyboard focus when no firm is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using ZALDERIX.UX.Browse.Firms.Views;
using ZALDERIX.UX.Browse.Firms.ViewModels;
using ZALDERIX.UX.Edit.Clients.ViewModels;

namespace ZALDERIX.UX.Edit.Clients.Views {
    public partial class EditClient : UserControl {
        private Window FirmSelectorWindow { get; set; }

        public EditClient() {
            InitializeComponent();

            // Runs on every DataContext change, so each newly assigned view model gets callbacks
            // bound to this control.
            DataContextChanged += (s, e) => {
                if (e.NewValue is EditClientViewModel vm) {
                    vm.Initialize(ShowValidationError, ShowDuplicateWarning, OpenFirmSelector, CloseFirmSelector);
                }
            };
        }

        private void ShowValidationError(string message) {
            _ = System.Windows.MessageBox.Show(message, "Could Not Save", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }

        private bool ShowDuplicateWarning() {
            // Returns true only when the user answers Yes.
            return System.Windows.MessageBox.Show("An existing client was found with the same first and last name. \n\nDo you want to save anyway?", "Existing Client Found", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation) == System.Windows.MessageBoxResult.Yes;
        }

        private void OpenFirmSelector(BrowseFirmsViewModel vm) {
            FirmSelectorWindow = new WindowHostBase(new BrowseFirms(), "Select a Firm");

            FirmSelectorWindow.DataContext = vm;

            FirmSelectorWindow.ShowDialog(this);
        }

        private void CloseFirmSelector() {
            FirmSelectorWindow.Close();
            // Focus moves past the select button so that, if no firm was chosen, focus landing
            // there does not reopen the selector through SelectFirmButton_GotKeyboardFocus.
            selectFirmButton.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        private void SelectFirmButton_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            if (this.DataContext is EditClientViewModel vm && vm.Firm == null) {
                ((ICommand)vm.OpenFirmSelector).Execute(null);
            }
        }

        private void SelectFirmButton_Opened(object sender, RoutedEventArgs e) {
            // PlacementTarget is set so the context menu is positioned against the button.
            selectFirmButton.ContextMenu.PlacementTarget = selectFirmButton;
            selectFirmButton.ContextMenu.IsOpen = true;
        }

        private void SelectFirmButton_Closed(object sender, RoutedEventArgs e) {
            selectFirmButton.IsOpen = false;
        }
    }
}
