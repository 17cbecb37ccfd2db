/*
 * Code-behind for a XAML-defined WPF user control with no behaviour beyond loading its markup.
 */
#region References


using System.Windows;
using System.Windows.Controls;

#endregion
namespace ZALDERIX.ReportGen.Templates.Invoice.CJA24
{
    /// <summary>
    /// Interaction logic for CJA24Invoice.xaml
    /// </summary>
    public partial class CJA24Invoice : UserControl
    {
        public CJA24Invoice()
        {
            // Loads the paired XAML layout into this control.
            InitializeComponent();
        }

    }
}
