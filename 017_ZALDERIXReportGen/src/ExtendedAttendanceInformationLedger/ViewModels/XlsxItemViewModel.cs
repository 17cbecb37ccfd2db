/*
 * Defines one row of the attendance ledger's Excel export, built directly from a domain Item.
 * Start and end times are combined with the item's date into full DateTime values. The other
 * fields are copied through, each with a DisplayName caption for its column.
 */
using System;
using System.ComponentModel;
using ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Domain;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.ReportGen.ExtendedAttendanceInformationLedger.ViewModels
{
    public sealed class XlsxItemViewModel
    {
        [DisplayName("Date")]
        public DateTime Date { get; }

        [DisplayName("Start")]
        [XlsxTime]
        public DateTime? StartTime { get; }

        [DisplayName("End")]
        [XlsxTime]
        public DateTime? EndTime { get; }

        [DisplayName("Location")]
        public string City { get; }

        [DisplayName("Judge")]
        public string Judge { get; }

        [DisplayName("Case Number")]
        public string CaseNumber { get; }

        [DisplayName("Case Caption")]
        public string CaseCaption { get; }

        [DisplayName("Event")]
        public string EventType { get; }

        [DisplayName("Ordinary Pages")]
        public int OrdinaryPages { get; }

        [DisplayName("Realtime Pages")]
        public int RealtimePages { get; }

        /// <summary>
        /// Hours has no XlsxMoney or XlsxTime marker, unlike the time and money columns.
        /// </summary>
        [DisplayName("Hours")] public decimal Hours { get; }

        [DisplayName("Notes")]
        public string Notes { get; }

        public XlsxItemViewModel(Item item)
        {
            Date = item.Date.ToDateTime();
            var startTime = item.StartTime?.ToTimeSpan();
            // A time of exactly zero counts as no time. For example, a 09:30 start on a given date
            // becomes that date plus 9 h 30 m, while a 00:00 start gives null, so a real midnight
            // start shows as empty.
            StartTime = startTime.HasValue && startTime != TimeSpan.Zero ? (DateTime?)item.Date.ToDateTime().Add(startTime.Value) : null;
            var endTime = item.EndTime?.ToTimeSpan();
            // The end time follows the same rule and is added to the item's own date, so an end
            // past midnight stays on the start date.
            EndTime = endTime.HasValue && endTime != TimeSpan.Zero ? (DateTime?)item.Date.ToDateTime().Add(endTime.Value) : null;
            City = item.PlaceOfAttendance;
            Judge = item.Judge;
            CaseNumber = item.CaseNumber;
            CaseCaption = item.CaseCaption;
            EventType = item.ProceedingsType;
            OrdinaryPages = item.EstimatedOrdinaryPages;
            RealtimePages = item.EstimatedRealtimePages;
            Hours = item.Hours;
            Notes = item.Notes;
        }
    }
}
