using System.Windows.Controls;

namespace ZALDERIX.ReportGen.ExpenseLedger.Views
{
    /// <summary>
    /// Interaction logic for ExpenseLedger.xaml
    /// </summary>
    public partial class ExpenseLedger : UserControl
    {
        public ExpenseLedger()
        {
            InitializeComponent();
        }
    }
}
