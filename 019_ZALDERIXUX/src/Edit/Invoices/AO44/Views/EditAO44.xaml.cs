/*
 * Code-behind for the AO44 editor view. When an EditAO44ViewModel is attached, it registers
 * message-box handlers for the view model's missing-date notice and discard-changes question.
 */
using ZALDERIX.UX.Edit.Invoices.AO44.ViewModels;

using System.Reactive;
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.Invoices.AO44.Views
{
	/// <summary>
	/// Interaction logic for EditAO44.xaml
	/// </summary>
	public partial class EditAO44 : UserControl
	{
		public EditAO44()
		{
			InitializeComponent();

			this.AttachViewModel<EditAO44ViewModel>((vm) => {
				// Event Handlers for UserInteractions.
				vm.NotifyMissingPaymentDate.UITrySetShowDialogHandler(this.NotifyMissingPaymentDate);
				vm.QueryDiscardUnsavedChanges.UITrySetShowDialogHandler(this.QueryDiscardUnsavedChanges);
			});
		}

		/// <summary>
		/// The message uses the field name that save passes in, for example "deposit". Unit is
		/// returned only to fit the interaction's result type.
		/// </summary>
		Unit NotifyMissingPaymentDate(string fieldName)
		{
			MessageBox.Show(
				$"You provided a {fieldName} amount but no {fieldName} date.",
				"Could Not Save",
				   MessageBoxButton.OK, MessageBoxImage.Hand);

			return Unit.Default;
		}

		/// <summary>
		/// No is the default button, so Enter keeps the editor open; only Yes returns true and lets
		/// cancel close it.
		/// </summary>
		bool QueryDiscardUnsavedChanges(Unit a) =>
			MessageBox.Show(
					"You have unsaved changes. Cancel anyway?",
					"Save Changes",
					MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No
				) == MessageBoxResult.Yes;
	}
}
