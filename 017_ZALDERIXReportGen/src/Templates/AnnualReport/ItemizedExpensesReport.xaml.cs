/*
 * WPF user control code-behind with no logic beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.AnnualReport {
	public partial class ItemizedExpensesReport : UserControl {
		public ItemizedExpensesReport() {
			InitializeComponent();
		}
	}
}
