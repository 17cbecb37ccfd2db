/*
 * A Windows Forms form that shows a WPF view filling its client area, with the given caption.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace ZALDERIX.UX
{
    public class WinFormsWindowHostBase : Form
    {
        protected ElementHost ElementHost { get; }

        public WinFormsWindowHostBase(FrameworkElement content, string caption)
        {
            Text = caption;
            ElementHost = new ElementHost
            {
                Dock = DockStyle.Fill,
                Child = content
            };
            Controls.Add(ElementHost);
        }
    }
}
