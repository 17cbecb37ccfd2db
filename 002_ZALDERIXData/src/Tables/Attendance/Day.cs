using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ZALDERIX.Domain.Models.Attendance;
using DomainAttendance = ZALDERIX.Domain.Models.Attendance;
using SnapshotAttendance = ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Data.Tables.Attendance
{
    public class Day : IDbEntity, ITimestamped
    {
        /// <summary>
        /// Stored form of the leave category. Each member pairs one-to-one with a LeaveKind in the
        /// switches below: Admin with Administrative, Comp with Compensatory and woPay with
        /// WithoutPay. Adding a member needs a case in all four switches, or it silently becomes
        /// Other on the way out.
        /// </summary>
        public enum LeaveTypeEnum
        {
            Annual,
            Sick,
            Admin,
            Comp,
            woPay,
            Other
        }

        /// <summary>
        /// The date alone is the key, so there can be at most one Day row per calendar date.
        /// </summary>
        [Key]
        public Domain.Models.DateOnly EntryDate { get; set; }

        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }

        public bool IsHoliday { get; set; }

        public decimal HoursClosed { get; set; }
        public List<Hearing> Hearings { get; set; }

        public decimal HoursAdminA { get; set; }

        public decimal HoursAdminB { get; set; }

        public decimal HoursSalary { get; set; }

        public decimal HoursNonSalary { get; set; }

        public decimal HoursTravel { get; set; }

        public decimal MilesTravel { get; set; }

        public decimal LeaveHours { get; set; }

        // Liberal types
        public LeaveTypeEnum LeaveType { get; set; }

        public string LeaveSpecify { get; set; }

        public decimal OthersOfficial { get; set; }

        public decimal OthersSubstitute { get; set; }

        public string OthersSpecify { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Produces an immutable copy of the row, including the hearings. Each hearing is converted
        /// through Hearing.ToSnapshot, which in turn converts its time spans. The hearings are
        /// projected lazily with Select, so the snapshot sees whatever the Hearings list holds when
        /// it is enumerated.
        /// </summary>
        public DomainAttendance.DaySnapshot ToSnapshot()
        {
            return new DomainAttendance.DaySnapshot(
                            EntryDate,
                            IsHoliday,
                            HoursClosed,
                            Hearings.Select(h => h.ToSnapshot()),
                            new DomainAttendance.WorkingAttendanceSnapshot(
                                HoursAdminA,
                                HoursAdminB,
                                HoursNonSalary,
                                HoursSalary,
                                new DomainAttendance.TravelSnapshot(
                                    HoursTravel,
                                    MilesTravel
                                ),
                                new DomainAttendance.LeaveSnapshot(
                                    LeaveHours,
                                    LeaveType switch {
                                        LeaveTypeEnum.Admin => DomainAttendance.LeaveKind.Administrative,
                                        LeaveTypeEnum.Annual => DomainAttendance.LeaveKind.Annual,
                                        LeaveTypeEnum.Comp => DomainAttendance.LeaveKind.Compensatory,
                                        LeaveTypeEnum.Sick => DomainAttendance.LeaveKind.Sick,
                                        LeaveTypeEnum.woPay => DomainAttendance.LeaveKind.WithoutPay,
                                        _ => DomainAttendance.LeaveKind.Other
                                    },
                                    LeaveSpecify
                                )
                            ),
                            new DomainAttendance.FTREventSnapshot(
                                OthersOfficial,
                                OthersSubstitute,
                                OthersSpecify
                            ),
                            Notes);
        }

        /// <summary>
        /// Builds a live domain day whose hearings come only from the supplied observable list, not
        /// from the Hearings property. This lets the caller share an already converted, observable
        /// hearing collection. A null list throws instead of producing a day without hearings.
        /// </summary>
        public DomainAttendance.Day ToDomainModel(DynamicData.IObservableList<DomainAttendance.Hearing> hearingList)
        {
            if(hearingList == null) { throw new ArgumentNullException(nameof(hearingList)); }

            return new DomainAttendance.Day(
                            EntryDate,
                            IsHoliday,
                            HoursClosed,
                            hearingList,
                            new DomainAttendance.WorkingAttendance(
                                HoursAdminA,
                                HoursAdminB,
                                HoursSalary,
                                HoursNonSalary,
                                new DomainAttendance.Travel(
                                    HoursTravel,
                                    MilesTravel
                                ),
                                new DomainAttendance.Leave(
                                    LeaveHours,
                                    LeaveType switch {
                                        LeaveTypeEnum.Admin => DomainAttendance.LeaveKind.Administrative,
                                        LeaveTypeEnum.Annual => DomainAttendance.LeaveKind.Annual,
                                        LeaveTypeEnum.Comp => DomainAttendance.LeaveKind.Compensatory,
                                        LeaveTypeEnum.Sick => DomainAttendance.LeaveKind.Sick,
                                        LeaveTypeEnum.woPay => DomainAttendance.LeaveKind.WithoutPay,
                                        _ => DomainAttendance.LeaveKind.Other
                                    },
                                    LeaveSpecify
                                )
                            ),
                            new DomainAttendance.FTREvent(
                                OthersOfficial,
                                OthersSubstitute,
                                OthersSpecify
                            ),
                            Notes
                        );
        }

        /// <summary>
        /// Copies a domain day into an entity. With no trackingEntity a new Day is created and its
        /// hearings are rebuilt from the domain list. With a trackingEntity only the scalar columns
        /// are overwritten and its existing Hearings collection is left as it is.
        /// </summary>
        [Obsolete("FIXME: Don't map hearings (needs verifying)")]
        public static Day FromDomainModel(DomainAttendance.Day model, Day trackingEntity = null)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Reverse of the leave table used in ToSnapshot. For example, LeaveKind.WithoutPay
            // becomes woPay, and any LeaveKind not named here becomes Other.
            var leaveType = model.WorkingAttendance.LeaveAttendance.LeaveType.Value switch
            {
                LeaveKind.Administrative => LeaveTypeEnum.Admin,
                LeaveKind.Annual => LeaveTypeEnum.Annual,
                LeaveKind.Compensatory => LeaveTypeEnum.Comp,
                LeaveKind.Sick => LeaveTypeEnum.Sick,
                LeaveKind.WithoutPay => LeaveTypeEnum.woPay,
                _ => LeaveTypeEnum.Other,
            };

            Day trackingModel = trackingEntity ?? new Day();

            // Hearings are only attached to a freshly created row. Each is built by
            // Hearing.FromDomainModel with no existing entity, so each gets the domain hearing's
            // scalar fields but no time spans.
            if(trackingEntity == null)
            {
                // NOTE: We do not care about merging data, we replace it all, at the core level
                trackingModel.Hearings = model.Hearings.Items.Select(h => Hearing.FromDomainModel(h, null)).ToList();
            }

            // Each domain field is read through .Value, so every property of the domain day and
            // its nested objects must be non-null here or this throws partway through. If it
            // throws partway, a tracked entity is left partly updated.
            trackingModel.EntryDate = model.Date.Value;
            trackingModel.IsHoliday = model.IsHoliday.Value;
            trackingModel.HoursClosed = model.HoursClosed.Value;
            trackingModel.HoursAdminA = model.WorkingAttendance.AdminA.Value;
            trackingModel.HoursAdminB = model.WorkingAttendance.AdminB.Value;
            trackingModel.HoursNonSalary = model.WorkingAttendance.NonSalary.Value;
            trackingModel.HoursSalary = model.WorkingAttendance.Salary.Value;
            trackingModel.HoursTravel = model.WorkingAttendance.TravelAttendance.Hours.Value;
            trackingModel.MilesTravel = model.WorkingAttendance.TravelAttendance.Miles.Value;
            trackingModel.LeaveHours = model.WorkingAttendance.LeaveAttendance.Hours.Value;
            trackingModel.LeaveType = leaveType;
            trackingModel.LeaveSpecify = model.WorkingAttendance.LeaveAttendance.OtherDescription.Value;
            trackingModel.OthersOfficial = model.FTREvent.OfficialHours.Value;
            trackingModel.OthersSubstitute = model.FTREvent.SubstituteHours.Value;
            trackingModel.OthersSpecify = model.FTREvent.Comment.Value;
            trackingModel.Notes = model.Notes.Value;

            return trackingModel;
        }

        /// <summary>
        /// Overwrites this row's scalar columns from a snapshot and returns the same instance so
        /// the call can be chained. Hearings, timestamps and any other navigation data are not
        /// touched, so child rows must be synchronised separately.
        /// </summary>
        public Day MapFromSnapshot(SnapshotAttendance.DaySnapshot model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Same reverse leave table as FromDomainModel, applied to the snapshot's plain
            // LeaveKind value rather than a wrapped one.
            var leaveType = model.WorkingAttendance.LeaveAttendance.LeaveType switch
            {
                LeaveKind.Administrative => LeaveTypeEnum.Admin,
                LeaveKind.Annual => LeaveTypeEnum.Annual,
                LeaveKind.Compensatory => LeaveTypeEnum.Comp,
                LeaveKind.Sick => LeaveTypeEnum.Sick,
                LeaveKind.WithoutPay => LeaveTypeEnum.woPay,
                _ => LeaveTypeEnum.Other,
            };

            EntryDate = model.Date;
            IsHoliday = model.IsHoliday;
            HoursClosed = model.HoursClosed;
            HoursAdminA = model.WorkingAttendance.AdminA;
            HoursAdminB = model.WorkingAttendance.AdminB;
            HoursNonSalary = model.WorkingAttendance.NonSalary;
            HoursSalary = model.WorkingAttendance.Salary;
            HoursTravel = model.WorkingAttendance.TravelAttendance.Hours;
            MilesTravel = model.WorkingAttendance.TravelAttendance.Miles;
            LeaveHours = model.WorkingAttendance.LeaveAttendance.Hours;
            LeaveType = leaveType;
            LeaveSpecify = model.WorkingAttendance.LeaveAttendance.OtherDescription;
            OthersOfficial = model.FTREvent.OfficialHours;
            OthersSubstitute = model.FTREvent.SubstituteHours;
            OthersSpecify = model.FTREvent.Comment;
            Notes = model.Notes;
            // Returning this, not a copy, means the caller's tracked entity is the one that
            // changed.
            return this;
        }
    }
}
