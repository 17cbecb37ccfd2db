using ReactiveUI;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public sealed class ActionBarViewModel
        : UXViewModel
    {
        public required ReactiveCommand SaveCommand { get; init; }
        public required ReactiveCommand CancelCommand { get; init; }
    }
}
