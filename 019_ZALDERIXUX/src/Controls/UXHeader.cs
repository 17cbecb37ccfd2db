using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// A header control that provides an application header-bar.
    /// </summary>
    public class UXHeader : ContentControl
    {
        static UXHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(UXHeader), new FrameworkPropertyMetadata(typeof(UXHeader)));
        }
    }
}
