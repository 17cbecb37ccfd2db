/*
 * The first-start window: a JumpstartViewModel's two choices, a blank slate or restoring a backup.
 */
using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.Jumpstart.Views
{
    public partial class JumpstartWindow : UXWindow
    {
        public JumpstartWindow()
        {
            InitializeComponent();
        }
    }
}
