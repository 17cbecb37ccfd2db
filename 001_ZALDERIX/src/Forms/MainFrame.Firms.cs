/*
 * MainFrame's Firms item: the firm list in an MDI child.
 */
using System.Windows.Forms;
using ZALDERIX.UX.Browse.Firms.ViewModels;
using ZALDERIX.UX.Browse.Firms.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        partial void AddFirmsItems(ToolStripItemCollection items)
        {
            items.Add(new ToolStripMenuItem("&Firms", null, (s, a) => MdiChildManager.Show(() => new BrowseFirmsChildHost(new BrowseFirms
            {
                DataContext = new BrowseFirmsViewModel(RootViewModel, DataContextBuilder)
            }))));
        }
    }
}
