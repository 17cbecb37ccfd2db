/*
 * The steps each edit form overrides: filling its controls from the record, registering the
 * controls whose changes the discard prompt looks at, and writing the controls back to the record.
 * The base form has no fields of its own, so each step does nothing here.
 */
namespace ZALDERIX.Forms.Edit;

public partial class EditBase
{
    protected virtual void LoadFields()
    {
    }

    protected virtual void AddToDeltafyer()
    {
    }

    protected virtual void SaveFields()
    {
    }
}
