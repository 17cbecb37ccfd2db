/*
 * The Print, Save PDF, View and Cancel buttons every prepare screen shows.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Print.Views
{
    public partial class PrintActions : UserControl
    {
        public PrintActions()
            => InitializeComponent();
    }
}
