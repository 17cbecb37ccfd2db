/*
 * MainFrame's help viewer: the help service shows its articles in a window owned by MainFrame, and
 * Help > Contents (F1) opens it.
 */
using System.Windows.Forms;
using ZALDERIX.UX.Documentation;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        partial void InitializeHelp()
        {
            HelpService.Instance.UseView(new MainFrameHelpServiceView(HelpService.Instance, this));
        }

        partial void AddHelpItems(ToolStripItemCollection items)
        {
            items.Add(new ToolStripMenuItem("&Contents", null, (s, a) => HelpService.Instance.Show()) { ShortcutKeys = Keys.F1 });
        }
    }
}
