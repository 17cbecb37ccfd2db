/*
 * A templated control that never takes keyboard focus itself.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
	public class CommonPrintActionBar : Control
	{
		public CommonPrintActionBar()
		{
			Focusable = false;
		}

    }
}
