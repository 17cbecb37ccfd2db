/*
 * Repeats the style-key override so this subclass gets its own default style instead of
 * UXHeader's.
 */
using System.Windows;

namespace ZALDERIX.UX.Controls
{
    public class UXHeaderSlim : UXHeader
    {
        static UXHeaderSlim()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(UXHeaderSlim), new FrameworkPropertyMetadata(typeof(UXHeaderSlim)));
        }
    }
}
