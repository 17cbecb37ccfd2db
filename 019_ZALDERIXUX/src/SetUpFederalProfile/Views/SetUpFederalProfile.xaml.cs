/*
 * Federal profile setup window whose code-behind only loads its XAML layout in the constructor.
 */
using System.Windows;

using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.SetUpFederalProfile.Views
   {

   /// <summary>
   /// Interaction logic for SetUpFederalProfile.xaml
   /// </summary>
   public partial class SetUpFederalProfile : UXWindow
      {
      public SetUpFederalProfile()
         {
         InitializeComponent();
         }

      }
   }
