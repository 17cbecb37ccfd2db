/*
 * Code-behind for the section on transcripts given without charge; the constructor loads its
 * markup, which declares only an empty grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport
{
   /// <summary>
   /// Interaction logic for TranscriptsWithoutChargeControl.xaml
   /// </summary>
   public partial class TranscriptsWithoutChargeControl : System.Windows.Controls.UserControl
   {
      public TranscriptsWithoutChargeControl()
      {
         this.InitializeComponent();
      }
   }
}
