/*
 * Holds the save and cancel commands an action bar binds to. Both must be set when the object is
 * created.
 */
using System.Reactive;
using ReactiveUI;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public sealed class ActionBarViewModel
        : UXViewModel
    {
        public required ReactiveCommand<Unit, Unit> SaveCommand { get; init; }
        public required ReactiveCommand<Unit, Unit> CancelCommand { get; init; }
    }
}
