/*
 * A content host that never takes keyboard focus itself.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
    public sealed class Container : ContentControl
    {
        public Container()
        {
            Focusable = false;
        }

    }
}
