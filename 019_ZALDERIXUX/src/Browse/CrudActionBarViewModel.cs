/*
 * Holds the add, edit and delete commands that a browse action bar binds to. The caller creates
 * and owns the commands, and passing null for any of them throws ArgumentNullException.
 */
using ReactiveUI;

namespace ZALDERIX.UX.Browse;

public class CrudActionBarViewModel : UXViewModel
{
    public ReactiveCommand AddCommand { get; }
    public ReactiveCommand EditCommand { get; }
    public ReactiveCommand DeleteCommand { get; }

    public CrudActionBarViewModel
    (
        ReactiveCommand addCommand,
        ReactiveCommand editCommand,
        ReactiveCommand deleteCommand
    )
    {
        AddCommand   = addCommand ?? throw new ArgumentNullException(nameof(addCommand));
        EditCommand  = editCommand ?? throw new ArgumentNullException(nameof(editCommand));
        DeleteCommand = deleteCommand ?? throw new ArgumentNullException(nameof(deleteCommand));
    }
}
