/*
 * Code-behind for the evaluation reminder window. It hands the view model a callback that runs the
 * pick-and-load key loop and returns whether a key loaded. Once the content is first rendered, it
 * shows the message for any key-load result that the view model already holds.
 */
using System.Windows;
using ZALDERIX.UX.Controls;
using ZALDERIX.UX.ProductActivation.EvaluationNag.ViewModels;
using ZALDERIX.UX.ProductActivation.LoadKey.Views;

namespace ZALDERIX.UX.ProductActivation.EvaluationNag.Views
{
    public partial class EvaluationNag : UXWindow
    {
        public EvaluationNag()
        {
            InitializeComponent();

            this.AttachViewModel<EvaluationNagViewModel>(vm =>
            {
                // The callback returns true only when a key loaded successfully; the view model
                // decides what to do with that.
                vm.Initialize(() => LoadActivationKey(vm));
            });

            ContentRendered += (s, a) =>
            {
                var vm = (EvaluationNagViewModel)DataContext;

                // This runs after rendering so the message box appears over a visible window.
                if (vm.OutOfBandLoadKeyResult.HasValue)
                {
                    LoadKeyHelpers.MessageBoxForResult(null, vm.OutOfBandLoadKeyResult.Value);
                }
            };
        }

        private bool LoadActivationKey(EvaluationNagViewModel vm)
        {
            var okay = LoadKeyHelpers.OpenAndLoad(filepath => vm.LoadSelectedKey(filepath));
            return okay;
        }

        private void ViewKeyOnWebsite_Click(object sender, RoutedEventArgs e)
        {
            UXViewModel.LaunchActivationKeyUrl();
        }
    }
}
