/*
 * User control whose context-menu handler copies the bound firm view model's email address to the
 * clipboard.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.Clients.Views
{
    /// <summary>
    /// Interaction logic for Firm.xaml
    /// </summary>
    public partial class Firm : UserControl
    {
        public Firm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Email is read from the DataContext at click time, so the currently bound view model
        /// supplies it.
        /// </summary>
        private void ContextCopyEmail_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText((DataContext as ViewModels.FirmViewModel).Email);
        }
    }
}
