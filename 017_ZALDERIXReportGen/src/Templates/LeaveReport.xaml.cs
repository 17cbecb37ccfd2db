/*
 * Code-behind for the leave report form; the constructor only loads its markup grid.
 */
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates
{
   /// <summary>
   /// Interaction logic for LeaveReport.xaml
   /// </summary>
   public partial class LeaveReport : System.Windows.Controls.UserControl
   {
      public LeaveReport()
      {
         this.InitializeComponent();
      }
   }
}
