/*
 * Lists the kinds of leave, with None meaning no leave.
 */
namespace ZALDERIX.Domain.Models.Attendance
{
    public enum LeaveKind
    {
        None,
        Administrative,
        Annual,
        Compensatory,
        Sick,
        WithoutPay,
        Other
    }
}
