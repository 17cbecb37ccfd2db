/*
 * Rounds decimal hours to two places with midpoints away from zero, so 1.005 becomes 1.01.
 */
using System;

namespace ZALDERIX.Domain.Models.Attendance
{
    public static class AttendanceExtensions
    {
        public static decimal RoundHours(this decimal value) => Math.Round(value, 2, MidpointRounding.AwayFromZero);
    }
}
