/*
 * Records one start-to-end stretch of a hearing, tied to its hearing by HearingId, as an immutable
 * value with field-by-field equality. Both ends are nullable, so a span can be open or blank;
 * Empty has zero ids and no times.
 */
using System;
using System.Collections.Generic;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class HearingTimeSpanSnapshot : IEquatable<HearingTimeSpanSnapshot>
    {
        public static HearingTimeSpanSnapshot Empty { get; } = new HearingTimeSpanSnapshot(id: 0, hearingId: 0, start: null, end: null);

        public HearingTimeSpanSnapshot(int id, int hearingId, ClockTime? start, ClockTime? end)
        {
            this.Id = id;
            this.HearingId = hearingId;
            this.Start = start;
            this.End = end;
        }

        public int Id { get; }
        public int HearingId { get; }
        public ClockTime? Start { get; }
        public ClockTime? End { get; }

        public bool Equals(HearingTimeSpanSnapshot other)
        {
            if (other is null) { return false; }
            return this.Id == other.Id &&
                this.HearingId == other.HearingId &&
                this.Start == other.Start &&
                this.End == other.End;
        }

        public override bool Equals(object obj) => this.Equals(obj as HearingTimeSpanSnapshot);
        /// <summary>
        /// Mixes the ids and both ends in order; a null Start or End hashes as 0, in line with the
        /// null-equals-null rule of Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -2111836255;
            hashCode = hashCode * -1521134295 + this.Id.GetHashCode();
            hashCode = hashCode * -1521134295 + this.HearingId.GetHashCode();
            hashCode = hashCode * -1521134295 + this.Start.GetHashCode();
            hashCode = hashCode * -1521134295 + this.End.GetHashCode();
            return hashCode;
        }
        public static bool operator ==(HearingTimeSpanSnapshot left, HearingTimeSpanSnapshot right) => EqualityComparer<HearingTimeSpanSnapshot>.Default.Equals(left, right);
        public static bool operator !=(HearingTimeSpanSnapshot left, HearingTimeSpanSnapshot right) => !(left == right);
    }
}
