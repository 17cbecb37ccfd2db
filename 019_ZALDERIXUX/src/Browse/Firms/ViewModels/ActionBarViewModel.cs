/*
 * Groups the two action bars a firm browser shows: the add, edit and delete commands and the
 * select and cancel commands. Both are required at construction; a null throws
 * ArgumentNullException.
 */
using System;
using ZALDERIX.UX.Browse.Firms.ViewModels;

namespace ZALDERIX.UX.Browse.Firms.ViewModels;

public class ActionBarViewModel : UXViewModel
{
    public CrudActionBarViewModel CrudActions { get; }

    public SelectionActionBarViewModel SelectionActions { get; }

    public ActionBarViewModel(CrudActionBarViewModel crudActions, SelectionActionBarViewModel selectionActions)
    {
        this.CrudActions = crudActions ?? throw new ArgumentNullException(nameof(crudActions));
        this.SelectionActions = selectionActions ?? throw new ArgumentNullException(nameof(selectionActions));
    }
}
