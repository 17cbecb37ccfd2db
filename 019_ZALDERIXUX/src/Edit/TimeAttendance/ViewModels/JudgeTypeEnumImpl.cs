/*
 * Judge categories an attendance entry can record, with Other as a catch-all.
 */
namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
    public enum JudgeTypeEnumImpl { District, Magistrate, Other }
}
