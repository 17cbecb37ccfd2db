using System.Windows.Controls;
using System.Windows.Markup;

namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// UX control around a <see cref="TabItem"/> header that allows switching between tabs using the keyboard.
    /// </summary>
    public class TabSwitcherContext : Grid, IAddChild
    {
        public TabSwitcherContext()
        {
            Focusable = false;
        }
    }
}
