/*
 * Code-behind for the proceedings section; the constructor loads its markup grid of page rows by
 * delivery speed and realtime rows.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport
{
   /// <summary>
   /// Interaction logic for ProceedingsControl.xaml
   /// </summary>
   public partial class ProceedingsControl : System.Windows.Controls.UserControl
   {
      public ProceedingsControl()
      {
         this.InitializeComponent();
      }
   }
}
