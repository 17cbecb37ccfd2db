/*
 * Lets an attendance editor report edits and ask its host to close, with or without saving.
 */
namespace ZALDERIX.UX.Root.TimeAttendance.ViewModels
{
    public interface IEditTimeAttendanceHost
    {
        void CloseEditor(bool saveAndClose);
        void MadeEdit();
    }
}
