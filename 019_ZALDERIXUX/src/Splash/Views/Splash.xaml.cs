/*
 * Splash window code-behind: whenever its DataContext becomes a SplashViewModel, it gives that
 * view model a hardware rendering probe that always returns true.
 */
using System.Windows;
using ZALDERIX.UX.Splash.ViewModels;

namespace ZALDERIX.UX.Splash.Views
{
    /// <summary>
    /// Interaction logic for Splash.xaml
    /// </summary>
    public partial class Splash : Window
    {
        public Splash()
        {
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                if (e.NewValue is not SplashViewModel vm)
                {
                    return;
                }
                vm.HardwareRenderingSupported = () => true;
            };
        }
    }
}
