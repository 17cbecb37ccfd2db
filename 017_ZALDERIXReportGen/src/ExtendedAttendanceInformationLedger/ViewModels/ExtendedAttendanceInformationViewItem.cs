/*
 * Builds one printed ledger row from a hearing item, copying its fields and turning its date and
 * times into DateTime values. The date is left blank when the caller marks the row as continuing
 * the previous row's date. A start or end time that is missing, or exactly midnight, is shown as
 * blank rather than as 00:00.
 */
using System;

using ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Domain;

namespace ZALDERIX.ReportGen.ExtendedAttendanceInformationLedger.ViewModels
{
    public sealed class ExtendedAttendanceInformationViewItem : PrintViewModelBase
    {
        public DateTime? Date { get; }

        public DateTime? StartTime { get; }

        public DateTime? EndTime { get; }

        public string City { get; }

        public string Judge { get; }

        public string CaseNumber { get; }

        public string CaseCaption { get; }

        public string EventType { get; }

        public int OrdinaryPages { get; }

        public int RealtimePages { get; }

        public decimal Hours { get; }

        public string Notes { get; }

        public ExtendedAttendanceInformationViewItem(Item item, bool continueDateFromPrevious)
        {
            Date      = continueDateFromPrevious ? (DateTime?)null : item.Date.ToDateTime();
            // The item's date is combined with its time of day. For example, a date of March 4 and
            // a start of 09:30 give March 4 09:30. The combined value still carries the date even
            // when Date above was blanked for a repeated day.
            StartTime = item.StartTime?.ToTimeSpan() is TimeSpan start && start != TimeSpan.Zero ? item.Date.ToDateTime().Add(start) : (DateTime?)null;
            EndTime   = item.EndTime?.ToTimeSpan() is TimeSpan end && end != TimeSpan.Zero ? item.Date.ToDateTime().Add(end) : (DateTime?)null;
            City        = item.PlaceOfAttendance;
            Judge = item.Judge;
            CaseNumber  = item.CaseNumber;
            CaseCaption = item.CaseCaption;
            EventType   = item.ProceedingsType;
            OrdinaryPages = item.EstimatedOrdinaryPages;
            RealtimePages = item.EstimatedRealtimePages;
            Hours = item.Hours;
            Notes = item.Notes;
        }
    }
}
