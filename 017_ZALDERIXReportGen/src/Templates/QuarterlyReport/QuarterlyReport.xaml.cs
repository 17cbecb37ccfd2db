/*
 * Code-behind for the whole quarterly report; the constructor loads a grid with one row per
 * section, from header to signatures.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport
{
   /// <summary>
   /// Interaction logic for QuarterlyReport.xaml
   /// </summary>
   public partial class QuarterlyReport : System.Windows.Controls.UserControl
   {
      public QuarterlyReport()
      {
         this.InitializeComponent();
      }
   }
}
