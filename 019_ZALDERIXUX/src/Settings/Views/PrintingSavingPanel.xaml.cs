using System.Windows.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    /// <summary>
    /// Interaction logic for PrintingSavingPanel.xaml
    /// </summary>
    public partial class PrintingSavingPanel : UserControl
    {
        public PrintingSavingPanel()
        {
            InitializeComponent();
        }
    }
}
