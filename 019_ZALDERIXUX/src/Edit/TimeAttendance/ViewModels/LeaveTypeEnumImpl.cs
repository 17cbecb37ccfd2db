/*
 * Leave categories for an attendance entry; None, the default, means no leave.
 */
namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
    public enum LeaveTypeEnumImpl { None, Annual, Sick, Administrative, Compensatory, WithoutPay, Other }
}
