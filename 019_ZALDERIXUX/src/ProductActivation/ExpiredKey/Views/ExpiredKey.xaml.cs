/*
 * Code-behind for the window shown when a full key has expired. Once the view model is attached,
 * it fills in the name and day count. After the first render it reports any key result passed in.
 * Its load button runs the pick-and-load loop and closes the window only when a key loads.
 */
using System.Windows;
using System.Windows.Input;
using ZALDERIX.UX.Controls;
using ZALDERIX.UX.ProductActivation.ExpiredKey.ViewModels;
using ZALDERIX.UX.ProductActivation.LoadKey.Views;

namespace ZALDERIX.UX.ProductActivation.ExpiredKey.Views
{
    /// <summary>
    /// A full version of the app has expired.
    /// </summary>
    public partial class ExpiredKey : UXWindow
    {
        public ExpiredKey()
        {
            InitializeComponent();

            this.AttachViewModel<ExpiredKeyViewModel>(vm =>
            {
                ((ICommand)vm.LoadExpiredKeyInfo).Execute(null);
            });

            ContentRendered += (s, a) =>
            {
                var vm = (ExpiredKeyViewModel)DataContext;

                if (vm.OutOfBandLoadKeyResult.HasValue)
                {
                    LoadKeyHelpers.MessageBoxForResult(null, vm.OutOfBandLoadKeyResult.Value);
                }
            };
        }

        private void LoadActivationKey_Click(object sender, RoutedEventArgs e)
        {
            var vm = (ExpiredKeyViewModel)DataContext;

            var okay = LoadKeyHelpers.OpenAndLoad(filepath => vm.LoadNewKey(filepath));

            // If the user cancels the dialog, OpenAndLoad returns false and the window stays open.
            if (okay)
            {
                ((ICommand)vm.CloseCommand).Execute(null);
            }
        }
    }
}
