/*
 * Holds caller-supplied select and cancel commands for a browse action bar and rejects null for
 * either.
 */
using ReactiveUI;

namespace ZALDERIX.UX.Browse;

public class SelectionActionBarViewModel : UXViewModel
{
    public ReactiveCommand SelectCommand { get; }
    public ReactiveCommand CancelCommand { get; }

    public SelectionActionBarViewModel(ReactiveCommand selectCommand, ReactiveCommand cancelCommand)
    {
        SelectCommand = selectCommand ?? throw new ArgumentNullException(nameof(selectCommand));
        CancelCommand = cancelCommand ?? throw new ArgumentNullException(nameof(cancelCommand));
    }
}
