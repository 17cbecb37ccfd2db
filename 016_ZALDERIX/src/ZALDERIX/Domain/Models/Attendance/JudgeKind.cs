/*
 * Lists the three kinds of judge: District, Magistrate, Other.
 */
namespace ZALDERIX.Domain.Models.Attendance
{
    public enum JudgeKind
    {
        District,
        Magistrate,
        Other
    }
}
