/*
 * WPF user control code-behind; its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.AnnualReport {
	public partial class DepreciationReport : UserControl {
		public DepreciationReport() {
			InitializeComponent();
		}
	}
}
