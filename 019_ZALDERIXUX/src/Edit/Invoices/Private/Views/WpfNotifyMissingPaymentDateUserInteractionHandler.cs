/*
 * Reports a missing payment date in a modal Windows Forms error box owned by the WPF element's
 * window, inserting the request text twice into the message.
 */
using System.Reactive;
using System.Windows;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ZALDERIX.UX.Edit.Invoices.Private.Views
{
	public sealed class WpfNotifyMissingPaymentDateUserInteractionHandler : WpfUserInteractionHandler<string, Unit>
	{
		public override Unit Handle(DependencyObject dependencyObject, string request)
		{
			MessageBox.Show(dependencyObject.GetWinformsIWin32Window()
				, $"You provided a {request} amount but no {request} date."
				, "Could Not Save"
				, MessageBoxButtons.OK
				, MessageBoxIcon.Error);

			return Unit.Default;
		}
	}
}
