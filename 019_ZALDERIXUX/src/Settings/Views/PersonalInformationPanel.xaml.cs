/*
 * WPF user control whose layout comes from its XAML markup.
 */
using System.Windows.Controls;

namespace ZALDERIX.UX.Settings.Views
{
    /// <summary>
    /// Interaction logic for PersonalInformationPanel.xaml
    /// </summary>
    public partial class PersonalInformationPanel : UserControl
    {
        public PersonalInformationPanel()
        {
            // Builds the controls declared in the paired markup.
            InitializeComponent();
        }
    }
}
