/*
 * Calendar months numbered 1 to 12, and quarters numbered 1 to 4 with short and long labels.
 */
namespace ZALDERIX.Domain.Models
{
    public enum Month
    {
        January = 1,
        February = 2,
        March = 3,
        April = 4,
        May = 5,
        June = 6,
        July = 7,
        August = 8,
        September = 9,
        October = 10,
        November = 11,
        December = 12
    }

    public enum Quarter
    {
        /// <summary>
        /// Numbering starts at 1, so Second through Fourth are 2 to 4, and default(Quarter) is 0,
        /// which matches no named member.
        /// </summary>
        [Quarter("1st", "First")]
        First = 1,
        [Quarter("2nd", "Second")]
        Second,
        [Quarter("3rd", "Third")]
        Third,
        [Quarter("4th", "Fourth")]
        Fourth
    }
}
