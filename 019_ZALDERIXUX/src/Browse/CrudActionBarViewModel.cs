/*
 * Holds the add, edit and delete commands that a browse action bar binds to. The caller creates
 * and owns the commands, and passing null for any of them throws ArgumentNullException.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace ZALDERIX.UX.Browse;

public class CrudActionBarViewModel : UXViewModel
{
    public ReactiveCommand<Unit, Unit> AddCommand { get; }
    public ReactiveCommand<Unit, Unit> EditCommand { get; }
    public ReactiveCommand<Unit, Unit> DeleteCommand { get; }

    public CrudActionBarViewModel
    (
        ReactiveCommand<Unit, Unit> addCommand,
        ReactiveCommand<Unit, Unit> editCommand,
        ReactiveCommand<Unit, Unit> deleteCommand
    )
    {
        AddCommand   = addCommand ?? throw new ArgumentNullException(nameof(addCommand));
        EditCommand  = editCommand ?? throw new ArgumentNullException(nameof(editCommand));
        DeleteCommand = deleteCommand ?? throw new ArgumentNullException(nameof(deleteCommand));
    }
}
