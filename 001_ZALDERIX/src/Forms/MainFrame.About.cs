/*
 * MainFrame's Help > About: product, version and licence, with the support links.
 */
using System.Windows.Forms;
using ZALDERIX.UX;
using ZALDERIX.UX.About.ViewModels;
using ZALDERIX.UX.About.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        /// <summary>
        /// Adds a separator and an About item named after the product to the given menu items.
        /// Clicking the item runs ShowAbout, which shows AboutWindow as a dialog owned by
        /// MainFrame.
        /// </summary>
        partial void AddAboutItems(ToolStripItemCollection items)
        {
            items.Add(new ToolStripSeparator());
            items.Add(new ToolStripMenuItem("&About " + EnvironmentInfo.ProductName + "...", null, (s, a) => ShowAbout()));
        }

        private void ShowAbout()
        {
            // The last argument names the environment: Staging when EnvironmentIsStaging is set,
            // Production otherwise.
            var viewModel = new AboutViewModel(EnvironmentInfo.ProductName, AuthorizationProfileStore,
                EnvironmentInfo.EnvironmentIsStaging ? "Staging" : "Production");
            new AboutWindow { DataContext = viewModel }.ShowDialog(this);
        }
    }
}
