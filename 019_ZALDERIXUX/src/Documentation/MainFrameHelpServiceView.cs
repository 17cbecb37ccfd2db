/*
 * Hosts the documentation viewer as a WPF window owned by a Windows Forms form. The window is
 * created on first activation and reused until the user closes it.
 */
using System.Windows;
using System.Windows.Forms.Integration;

namespace ZALDERIX.UX.Documentation
{
    public sealed class MainFrameHelpServiceView : IHelpServiceView
    {
        private Views.DocumentationViewerWindow View { get; set; }
        private HelpService HelpService { get; }
        private System.Windows.Forms.Form WinFormsOwner { get; }

        public MainFrameHelpServiceView(HelpService service, System.Windows.Forms.Form owner)
        {
            WinFormsOwner = owner;
            HelpService = service;
        }

        public void Activate()
        {
            if(View == null)
            {
                View = new Views.DocumentationViewerWindow();
                // Lets the modeless WPF window receive keyboard input correctly while it is opened
                // from a Windows Forms host.
                ElementHost.EnableModelessKeyboardInterop(View);

                View.SetOwner(WinFormsOwner);

                View.DataContext = HelpService.ViewModel;
                View.Closed += View_Closed;
                View.Show();
            }
            else
            {
                // An existing window is brought forward and restored from minimized, not
                // recreated.
                View.Activate();
                if (View.WindowState == WindowState.Minimized)
                {
                    View.WindowState = WindowState.Normal;
                }
            }
            
        }

        private void View_Closed(object sender, System.EventArgs e)
        {
            // Unhooking the handler and clearing the reference makes the next Activate build a
            // fresh window.
            View.Closed -= View_Closed;
            View = null;
        }
    }
}
