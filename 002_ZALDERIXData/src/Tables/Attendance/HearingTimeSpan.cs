/*
 * Database row for one start–end time interval belonging to a Hearing. It converts to an immutable
 * snapshot, which carries the owning hearing's id, and to a live domain object, which does not.
 * FromDomainModel copies only the two times into a new or existing row. Identity and the parent
 * link stay under the caller's control.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainAttendance = ZALDERIX.Domain.Models.Attendance;
using SnapshotAttendance = ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Data.Tables.Attendance
{
    public class HearingTimeSpan : IDbEntity, ITimestamped
    {
        public int Id { get; set; }
        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }

        public Hearing Hearing { get; set; }

        /// <summary>
        /// Both ends are nullable, so an interval can be stored with either or both times missing.
        /// </summary>
        public ClockTime? Start { get; set; }
        public ClockTime? End { get; set; }

        /// <summary>
        /// hearingId is 0, the int default, when no Hearing is attached, so a snapshot's hearingId
        /// alone does not show whether a parent exists.
        /// </summary>
        public SnapshotAttendance.HearingTimeSpanSnapshot ToSnapshot()
        {
            return new SnapshotAttendance.HearingTimeSpanSnapshot(
                id: Id,
                // It is assumed that if hts has a null hearing, it will be constructed only for an in-memory use-case
                hearingId: Hearing?.Id ?? default,
                start: Start,
                end: End
            );
        }

        public DomainAttendance.HearingTimeSpan ToDomainModel()
        {
            return new DomainAttendance.HearingTimeSpan(
                id: Id,
                start: Start,
                end: End
            );
        }

        /// <summary>
        /// Only Start and End are written. Id and Hearing are never assigned here, so a new entity
        /// starts with Id 0 and no parent, and an existing one keeps its own values.
        /// </summary>
        public static HearingTimeSpan FromDomainModel(DomainAttendance.HearingTimeSpan model, HearingTimeSpan existingEntity = null)
        {
            if(model == null) { throw new ArgumentNullException(nameof(model)); }

            var entity = existingEntity ?? new HearingTimeSpan();

            // Reading .Value requires the domain Start and End wrappers to be non-null, although
            // the values they hold may themselves be null.
            entity.Start = model.Start.Value;
            entity.End = model.End.Value;
            return entity;
        }
    }
}
