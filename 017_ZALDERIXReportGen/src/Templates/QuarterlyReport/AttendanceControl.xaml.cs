/*
 * Code-behind for the quarterly report's attendance section; the constructor loads its markup grid
 * of city and hours rows.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport
{
   /// <summary>
   /// Interaction logic for AttendanceControl.xaml
   /// </summary>
   public partial class AttendanceControl : System.Windows.Controls.UserControl
   {
      public AttendanceControl()
      {
         this.InitializeComponent();
      }
   }
}
