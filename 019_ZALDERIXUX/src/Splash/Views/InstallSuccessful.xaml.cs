/*
 * Dialog that loads its XAML layout when constructed and closes itself when the continue button is
 * clicked.
 */
using System.Windows;

using ZALDERIX.UX.Controls;




namespace ZALDERIX.UX.Splash.Views
{
   /// <summary>
   /// Simple dialog, used after user completes "installation".
   /// </summary>
   public partial class InstallSuccessful : UXWindow 
      {
      public InstallSuccessful()
         {
         InitializeComponent();
         }

 
      #region Event Callbacks
      private void ContinueButton_Click( object sender, RoutedEventArgs e )
         {
         // No DialogResult is set before closing.
         this.Close();
         }

      #endregion

      }
   }
