/*
 * Whether an editor opened to add or to edit, and whether it closed by cancelling or saving.
 */
namespace ZALDERIX.UX.Edit
{
    public enum EditorMode { Add, Edit }
    public enum EditorResult { Cancel, Save }
}
