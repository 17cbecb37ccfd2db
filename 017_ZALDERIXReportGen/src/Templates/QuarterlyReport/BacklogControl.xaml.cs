/*
 * Code-behind for the quarterly report's backlog section; the constructor loads its markup, which
 * declares only an empty grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport
{
   /// <summary>
   /// Interaction logic for BacklogControl.xaml
   /// </summary>
   public partial class BacklogControl : System.Windows.Controls.UserControl
   {
      public BacklogControl()
      {
         this.InitializeComponent();
      }
   }
}
