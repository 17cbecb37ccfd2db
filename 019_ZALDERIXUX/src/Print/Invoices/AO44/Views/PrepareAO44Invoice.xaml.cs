/*
 * Code-behind for the invoice preparation screen; it only loads the screen's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.Invoices.AO44.Views
{
    public partial class PrepareAO44Invoice : UserControl
    {
        public PrepareAO44Invoice()
         => InitializeComponent();
    }
}
