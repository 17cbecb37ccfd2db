/*
 * The About window: product, version, licence and support links of an AboutViewModel, which
 * closes the window through its CloseViewBehavior.
 */
using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.About.Views
{
    public partial class AboutWindow : UXWindow
    {
        public AboutWindow()
        {
            InitializeComponent();
        }
    }
}
