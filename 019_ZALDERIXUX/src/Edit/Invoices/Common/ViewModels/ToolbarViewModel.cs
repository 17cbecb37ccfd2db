/*
 * Holds the save-and-close and cancel commands for an editor toolbar. Both are required, so
 * leaving either out of the object initializer fails to compile.
 */
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels;

public sealed class ToolbarViewModel : UXViewModel
{
    public required ReactiveCommand<Unit, Unit> SaveAndCloseCommand { get; init; }
    public required ReactiveCommand<Unit, Unit> CancelCommand { get; init; }
}
