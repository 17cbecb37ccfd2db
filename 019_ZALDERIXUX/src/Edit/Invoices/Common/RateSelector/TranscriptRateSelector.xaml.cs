/*
 * Code-behind for the rate selector. On the first Loaded event it points the popup held in the
 * control's resources at the popup view model. It then hooks the hyperlink so that each click
 * opens the popup below the text block and tells the popup view model it has opened.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZALDERIX.UX.Edit.Invoices.Common.RateSelector;

public partial class TranscriptRateSelector
{
    /// <summary>
    /// WPF can raise Loaded more than once, for example when the control leaves and re-enters the
    /// tree. This flag keeps the click handler from being attached twice.
    /// </summary>
    private bool _loaded;

    public TranscriptRateSelector()
    {
        InitializeComponent();
        Loaded += (s, a) =>
        {
            if (!_loaded)
            {
                _loaded = true;
                ConfigurePopup();
            }
        };
    }

    private void ConfigurePopup()
    {
        // By the first Loaded, DataContext must already be a TranscriptRateSelectorViewModel, or
        // this cast or the next member access throws.
        var vm = (TranscriptRateSelectorViewModel)DataContext;

        var selectorPopup = (Popup)Resources["rateSchedulePopup"];
        selectorPopup.DataContext = vm.TranscriptRateSelectorPopupViewModel;

        changeRateScheduleHyperlink.Click += (_, _) =>
        {
            selectorPopup.PlacementTarget = changeRateScheduleTextBlock;
            selectorPopup.Placement = PlacementMode.Bottom;
            selectorPopup.IsOpen = true;
            // Called after IsOpen, so the view model reloads its rates each time the popup is
            // shown.
            vm.TranscriptRateSelectorPopupViewModel.OnViewOpened();
        };
    }
}
