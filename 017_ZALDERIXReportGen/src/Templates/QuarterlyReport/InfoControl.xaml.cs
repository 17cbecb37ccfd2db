/*
 * Code-behind for the quarterly report's info section; the constructor loads its markup, which
 * declares only an empty grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport
{
   /// <summary>
   /// Interaction logic for InfoControl.xaml
   /// </summary>
   public partial class InfoControl : System.Windows.Controls.UserControl
   {
      public InfoControl()
      {
         this.InitializeComponent();
      }
   }
}
