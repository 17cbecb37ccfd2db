/*
 * An immutable pair of official and substitute judge hours; each is rejected if negative and
 * rounded with RoundHours on construction, and Total is their sum.
 */
using System;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Domain.Models.Attendance.Immutable
{
    public readonly struct JudgeAttendance : IEquatable<JudgeAttendance>
    {
        public decimal OfficialHours { get; }

        public decimal SubstituteHours { get; }

        /// <summary>
        /// Computed from the stored values, which are already rounded.
        /// </summary>
        public decimal Total => (OfficialHours + SubstituteHours);

        /// <summary>
        /// The negative check runs on the raw input, before rounding. The default struct value
        /// skips this constructor and holds zero in both fields.
        /// </summary>
        public JudgeAttendance(decimal officialHours, decimal substituteHours)
        {
            if (officialHours < 0) throw new ArgumentOutOfRangeException(nameof(officialHours));
            if (substituteHours < 0) throw new ArgumentOutOfRangeException(nameof(substituteHours));

            OfficialHours = officialHours.RoundHours();
            SubstituteHours = substituteHours.RoundHours();
        }

        public bool Equals(JudgeAttendance other) =>
            OfficialHours == other.OfficialHours && SubstituteHours == other.SubstituteHours;

        public override int GetHashCode() =>
            DomainHelpers.Hash(DomainHelpers.Hash(17, OfficialHours), SubstituteHours);

        public override bool Equals(object obj)
        {
            if (obj is JudgeAttendance ja) return Equals(ja);
            return false;
        }

        public static bool operator == (JudgeAttendance a, JudgeAttendance b) => a.Equals(b);

        public static bool operator != (JudgeAttendance a, JudgeAttendance b) => !(a == b);

        /// <summary>
        /// Adds the stored values and passes the sums back through the constructor, so both result
        /// fields are rounded again.
        /// </summary>
        public static JudgeAttendance Add(JudgeAttendance a, JudgeAttendance b) =>
             new JudgeAttendance(a.OfficialHours + b.OfficialHours, a.SubstituteHours + b.SubstituteHours);

        public static JudgeAttendance operator + (JudgeAttendance a, JudgeAttendance b) => Add(a, b);

        public override string ToString() => $"Official={OfficialHours}, Substitute={SubstituteHours}";
    }
}
