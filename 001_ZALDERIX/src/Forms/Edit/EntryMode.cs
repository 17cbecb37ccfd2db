/*
 * How an edit form treats its record. Add is the default value: EditExpenses copies the donated
 * record's fields only in that mode, which is how BrowseBase's copy-from-selected opens a new
 * record.
 */
namespace ZALDERIX.Forms.Edit
{
    public enum EntryMode
    {
        /// <summary>A new record, saved by inserting it.</summary>
        Add,

        /// <summary>An existing record, saved by updating it.</summary>
        Edit,

        /// <summary>The record is shown and nothing is saved.</summary>
        Readonly
    }
}
