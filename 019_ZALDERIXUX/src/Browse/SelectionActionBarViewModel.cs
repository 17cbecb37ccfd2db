/*
 * Holds caller-supplied select and cancel commands for a browse action bar and rejects null for
 * either.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace ZALDERIX.UX.Browse;

public class SelectionActionBarViewModel : UXViewModel
{
    public ReactiveCommand<Unit, Unit> SelectCommand { get; }
    public ReactiveCommand<Unit, Unit> CancelCommand { get; }

    public SelectionActionBarViewModel(ReactiveCommand<Unit, Unit> selectCommand, ReactiveCommand<Unit, Unit> cancelCommand)
    {
        SelectCommand = selectCommand ?? throw new ArgumentNullException(nameof(selectCommand));
        CancelCommand = cancelCommand ?? throw new ArgumentNullException(nameof(cancelCommand));
    }
}
