/*
 * A user control whose only code is a constructor that builds its layout from XAML.
 */
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Browse.Invoices.Views
{
    /// <summary>
    /// Interaction logic for Toolbar.xaml
    /// </summary>
    public partial class Toolbar : UserControl
    {
        public Toolbar()
        {
            // Child elements named in the XAML stay null until this call loads the markup.
            InitializeComponent();
        }
    }
}
