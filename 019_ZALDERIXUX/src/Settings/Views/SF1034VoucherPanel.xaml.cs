/*
 * WPF user control loaded from its XAML markup, which also declares two private handlers with the
 * routed-event signature used for Checked events.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    /// <summary>
    /// Interaction logic for SF1034VoucherPanel.xaml
    /// </summary>
    public partial class SF1034VoucherPanel : UserControl
    {
        public SF1034VoucherPanel()
        {
            // Creates the controls declared in the markup before anything else can use them.
            InitializeComponent();
        }

        private void Criminal_Checked(object sender, RoutedEventArgs e)
        {

        }
        private void Civil_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
