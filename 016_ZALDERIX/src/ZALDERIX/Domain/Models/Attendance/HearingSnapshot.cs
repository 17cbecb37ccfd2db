/*
 * Holds one attended hearing as a fixed set of values with value equality, so two captures of the
 * same record can be compared. The constructor rejects null for the judge, pages and time-span
 * sequence but lets every string stay null. Empty fills those three with their own Empty values.
 * Equals walks every field, the time spans in order, and the == operators route through that
 * Equals.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class HearingSnapshot : IEquatable<HearingSnapshot>
    {
        /// <summary>
        /// Empty has id 0, the default date, null strings, no time spans and zero hours.
        /// </summary>
        public static HearingSnapshot Empty { get; } = new HearingSnapshot(id: 0, date: default, city: null, coveredBySubstitute: false, judgeInfo: JudgeInfoSnapshot.Empty, caseNumber: null, caseCaption: null, hearingType: null, pages: PagesSnapshot.Empty, hearingTimeSpans: Enumerable.Empty<HearingTimeSpanSnapshot>(), hours: decimal.Zero, notes: null);

        public HearingSnapshot(int id, DateOnly date, string city, bool coveredBySubstitute, JudgeInfoSnapshot judgeInfo, string caseNumber, string caseCaption, string hearingType, PagesSnapshot pages, IEnumerable<HearingTimeSpanSnapshot> hearingTimeSpans, decimal hours, string notes)
        {
            this.Id = id;
            this.Date = date;
            this.City = city;
            this.CoveredBySubstitute = coveredBySubstitute;
            this.JudgeInfo = judgeInfo ?? throw new ArgumentNullException(nameof(judgeInfo));
            this.CaseNumber = caseNumber;
            this.CaseCaption = caseCaption;
            this.HearingType = hearingType;
            this.Pages = pages ?? throw new ArgumentNullException(nameof(pages));
            // The sequence is kept as passed, not copied, so a lazy or changing source is
            // enumerated again each time Equals runs.
            this.HearingTimeSpans = hearingTimeSpans ?? throw new ArgumentNullException(nameof(hearingTimeSpans));
            this.Hours = hours;
            this.Notes = notes;
        }

        public int Id { get; }
        public DateOnly Date { get; }
        public string City { get; }
        public bool CoveredBySubstitute { get; }
        public JudgeInfoSnapshot JudgeInfo { get; }
        public string CaseNumber { get; }
        public string CaseCaption { get; }
        public string HearingType { get; }
        public PagesSnapshot Pages { get; }
        public IEnumerable<HearingTimeSpanSnapshot> HearingTimeSpans { get; }
        public decimal Hours { get; }
        public string Notes { get; }

        public bool Equals(HearingSnapshot other)
        {
            if (other is null) { return false; }
            return this.Id == other.Id &&
                this.Date == other.Date &&
                this.City == other.City &&
                this.CoveredBySubstitute == other.CoveredBySubstitute &&
                this.JudgeInfo == other.JudgeInfo &&
                this.CaseNumber == other.CaseNumber &&
                this.CaseCaption == other.CaseCaption &&
                this.HearingType == other.HearingType &&
                this.Pages == other.Pages &&
                this.HearingTimeSpans.SequenceEqual(other.HearingTimeSpans) &&
                this.Hours == other.Hours &&
                this.Notes == other.Notes;
        }

        public override bool Equals(object obj) => this.Equals(obj as HearingSnapshot);
        /// <summary>
        /// Combines each field's hash in declaration order. HearingTimeSpans is left out, which
        /// keeps equal snapshots hashing alike but lets snapshots that differ only in spans share a
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -1183559818;
            hashCode = hashCode * -1521134295 + this.Id.GetHashCode();
            hashCode = hashCode * -1521134295 + this.Date.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.City);
            hashCode = hashCode * -1521134295 + this.CoveredBySubstitute.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<JudgeInfoSnapshot>.Default.GetHashCode(this.JudgeInfo);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.CaseNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.CaseCaption);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.HearingType);
            hashCode = hashCode * -1521134295 + EqualityComparer<PagesSnapshot>.Default.GetHashCode(this.Pages);
            hashCode = hashCode * -1521134295 + this.Hours.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Notes);
            return hashCode;
        }
        /// <summary>
        /// EqualityComparer.Default handles nulls first: two null operands are equal and one null
        /// operand is unequal, so neither side needs its own null check.
        /// </summary>
        public static bool operator ==(HearingSnapshot left, HearingSnapshot right) => EqualityComparer<HearingSnapshot>.Default.Equals(left, right);
        public static bool operator !=(HearingSnapshot left, HearingSnapshot right) => !(left == right);
    }
}
