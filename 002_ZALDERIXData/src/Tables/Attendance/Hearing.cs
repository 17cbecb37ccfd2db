using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using SnapshotAttendance = ZALDERIX.Domain.Models.Attendance;
using DomainAttendance = ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Domain.Models.Attendance.Immutable;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Data.Tables.Attendance
{
    public class Hearing : IDbEntity, ITimestamped
    {
        /// <summary>
        /// Stored judge category, paired one-to-one with DomainAttendance.JudgeKind in every switch
        /// below.
        /// </summary>
        public enum JudgeTypeEnum
        {
            District,
            Magistrate,
            Other
        }

        /// <summary>
        /// Identity of the row. It is passed into snapshots and domain models, but FromDomainModel
        /// and MapFromSnapshot never assign it. A hearing built from a domain model therefore keeps
        /// Id 0 until the store assigns one.
        /// </summary>
        public int Id { get; set; }
        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }

        /// <summary>
        /// Owning day. ToSnapshot reads the day's date through it, falling back to the default
        /// DateOnly when no day is attached.
        /// </summary>
        public Day Day { get; set; }

        public string CaseNumber { get; set; }
        public string CaseCaption { get; set; }

        public string City { get; set; }
        public string JudgeInitials { get; set; }
        public bool IsSubstitute { get; set; }

        public JudgeTypeEnum JudgeType { get; set; }

        // Liberal type
        public string HearingType { get; set; }

        public int OrdinaryPages { get; set; }
        public int RealtimePages { get; set; }

        public ICollection<HearingTimeSpan> HearingTimeSpans { get; set; }

        public decimal Hours { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// The date in the snapshot comes from the parent Day, not from a column on this row.
        /// HearingTimeSpans must be non-null, because each span is converted with Select.
        /// </summary>
        public SnapshotAttendance.HearingSnapshot ToSnapshot()
        {
            return new SnapshotAttendance.HearingSnapshot(
                            Id,
                            // It is assumed that hearings with null days are only constructed for in-memory use cases
                            Day?.EntryDate ?? default,
                            City,
                            IsSubstitute,
                            new SnapshotAttendance.JudgeInfoSnapshot(
                                JudgeInitials,
                                JudgeType switch
                                {
                                    JudgeTypeEnum.Magistrate => DomainAttendance.JudgeKind.Magistrate,
                                    JudgeTypeEnum.Other => DomainAttendance.JudgeKind.Other,
                                    _ => DomainAttendance.JudgeKind.District
                                }
                            ),
                            CaseNumber,
                            CaseCaption,
                            HearingType,
                            new SnapshotAttendance.PagesSnapshot(
                                OrdinaryPages,
                                RealtimePages
                            ),
                            HearingTimeSpans.Select(hts => hts.ToSnapshot()),
                            Hours,
                            Notes
                        );
        }

        /// <summary>
        /// The domain hearing gets its time spans only from the supplied observable list, and the
        /// parent day's date is not passed at all. A null list throws.
        /// </summary>
        public DomainAttendance.Hearing ToDomainModel(DynamicData.IObservableList<DomainAttendance.HearingTimeSpan> hearingTimeSpanList)
        {
            if(hearingTimeSpanList == null) { throw new ArgumentNullException(nameof(hearingTimeSpanList)); }

            return new DomainAttendance.Hearing
            (
                id: Id,
                city: City,
                coveredBySubstitute: IsSubstitute,
                judgeInfo: new JudgeInfo(
                    JudgeInitials,
                    JudgeType switch {
                        JudgeTypeEnum.Magistrate => DomainAttendance.JudgeKind.Magistrate,
                        JudgeTypeEnum.Other => DomainAttendance.JudgeKind.Other,
                        _ => DomainAttendance.JudgeKind.District
                    }
                ),
                caseNumber: CaseNumber,
                caseCaption: CaseCaption,
                hearingType: HearingType,
                hearingTimeSpans: hearingTimeSpanList,
                hours: Hours,
                pages: new Pages(
                    OrdinaryPages,
                    RealtimePages
                ),
                notes: Notes
            );
        }

        /// <summary>
        /// Copies scalar fields into a new or supplied entity. Id, Day and HearingTimeSpans are
        /// left unset on a new entity and unchanged on a supplied one, so time spans must be mapped
        /// separately.
        /// </summary>
        public static Hearing FromDomainModel(DomainAttendance.Hearing model, Hearing entity = null)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // An unlisted JudgeKind value falls back to District instead of failing.
            var judgeType = model.JudgeInfo.Kind.Value switch
            {
                DomainAttendance.JudgeKind.District => JudgeTypeEnum.District,
                DomainAttendance.JudgeKind.Magistrate => JudgeTypeEnum.Magistrate,
                DomainAttendance.JudgeKind.Other => JudgeTypeEnum.Other,
                _ => JudgeTypeEnum.District,
            };

            // When entity is given, that same tracked instance is modified and returned, so
            // changes can be detected on save.
            Hearing trackedModel = entity ?? new Hearing();

            // Every wrapped domain value is read through .Value, so each must be non-null or the
            // mapping throws midway.
            trackedModel.City = model.City.Value;
            trackedModel.JudgeInitials = model.JudgeInfo.Initials.Value;
            trackedModel.IsSubstitute = model.CoveredBySubstitute.Value;
            trackedModel.JudgeType = judgeType;
            trackedModel.CaseNumber = model.CaseNumber.Value;
            trackedModel.CaseCaption = model.CaseCaption.Value;
            trackedModel.HearingType = model.HearingType.Value;
            trackedModel.Hours = model.Hours.Value;
            trackedModel.OrdinaryPages = model.Pages.Ordinary.Value;
            trackedModel.RealtimePages = model.Pages.Realtime.Value;
            trackedModel.Notes = model.Notes.Value;

            return trackedModel;
        }

        /// <summary>
        /// Overwrites this row's scalar fields from a snapshot and returns this. Id, Day and the
        /// time-span collection are not touched.
        /// </summary>
        public Hearing MapFromSnapshot(SnapshotAttendance.HearingSnapshot model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            City = model.City;
            IsSubstitute = model.CoveredBySubstitute;
            JudgeInitials = model.JudgeInfo.Initials;
            // Unlike FromDomainModel, an unlisted judge kind here throws
            // EnumCaseNotImplementedException, so a new JudgeKind needs a case added before
            // snapshots using it can be saved.
            JudgeType = model.JudgeInfo.Kind switch
            {
                DomainAttendance.JudgeKind.District => JudgeTypeEnum.District,
                DomainAttendance.JudgeKind.Magistrate => JudgeTypeEnum.Magistrate,
                DomainAttendance.JudgeKind.Other => JudgeTypeEnum.Other,
                _ => throw new Domain.EnumCaseNotImplementedException(model.JudgeInfo.Kind)
            };
            CaseNumber = model.CaseNumber;
            CaseCaption = model.CaseCaption;
            HearingType = model.HearingType;
            Hours = model.Hours;
            OrdinaryPages = model.Pages.Ordinary;
            RealtimePages = model.Pages.Realtime;
            Notes = model.Notes;
            return this;
        }
    }
}
