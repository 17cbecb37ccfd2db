/*
 * Clamps incoming hours at zero and otherwise rounds them to two decimals, ignoring the previous
 * value.
 */
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Attendance
{
    public static class AttendanceCoercers
    {
        /// <summary>
        /// Example: -3 becomes 0, and 2.345 becomes 2.35 through away-from-zero rounding.
        /// </summary>
        public static readonly CoerceValueHandler<decimal> RoundHours = (previous, next) => 

            // Don't allow negative hours...
            next < decimal.Zero ? decimal.Zero 
            
            // Round hours to nearest .##
            : AttendanceExtensions.RoundHours(next);
    }
}
