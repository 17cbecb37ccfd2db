/*
 * Asks whether to discard unsaved changes in a Yes/No Windows Forms message box owned by the WPF
 * element's window.
 */
using System.Reactive;
using System.Windows;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ZALDERIX.UX.Edit.Invoices.Private.Views
{
	public sealed class WpfQueryDiscardUnsavedChangesUserInteractionHandler : WpfUserInteractionHandler<Unit, bool>
	{
		public override bool Handle(DependencyObject dependencyObject, Unit request)
		{
			var result = MessageBox.Show(dependencyObject.GetWinformsIWin32Window()
				, "You have unsaved changes. Cancel anyway?"
				, "Save Changes"
				, MessageBoxButtons.YesNo
				, MessageBoxIcon.Error);

			// Only Yes returns true, and any other result keeps the editor open.
			return result == DialogResult.Yes;
		}
	}
}
