/*
 * Copies the ordinary page count, realtime page count and hours from an accumulated total into
 * read-only properties for the printed total rows.
 */
using ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Domain;

namespace ZALDERIX.ReportGen.ExtendedAttendanceInformationLedger.ViewModels
{
    public sealed class HearingViewTotal : PrintViewModelBase
    {
        public int OrdinaryPages { get; }

        public int RealtimePages { get; }

        public decimal Hours { get; }

        public HearingViewTotal(Accumulable accumulable)
        {
            OrdinaryPages = accumulable.EstimatedOrdinaryPages;
            RealtimePages = accumulable.EstimatedRealtimePages;
            Hours = accumulable.Hours;
        }
    }
}
