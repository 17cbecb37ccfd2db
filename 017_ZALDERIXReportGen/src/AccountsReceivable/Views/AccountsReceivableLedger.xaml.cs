/*
 * WPF user control code-behind that only loads its XAML-defined layout and holds no state of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;
namespace ZALDERIX.ReportGen.AccountsReceivable.Views
{
    /// <summary>
    /// Interaction logic for AccountsReceivableLedger.xaml
    /// </summary>
    public partial class AccountsReceivableLedger : UserControl
    {
        public AccountsReceivableLedger()
        {
            // Builds the elements declared in the XAML; named element fields stay null until this
            // call runs.
            InitializeComponent();
        }
    }
}
