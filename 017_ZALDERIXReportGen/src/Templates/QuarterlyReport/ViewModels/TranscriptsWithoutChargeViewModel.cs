/*
 * Carries three page counts for transcripts provided without charge: arraignment, plea and
 * sentence pages, judicial officer pages, and realtime pages. The values are stored as given, with
 * no range checks and no computed total.
 */
namespace ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels
{
    public sealed class TranscriptsWithoutChargeViewModel : PrintViewModelBase
    {
        public int ArraignmentsPleasSentencesPages { get; }
        public int JudicialOfficerPages { get; }
        public int RealtimePages { get; }

        public TranscriptsWithoutChargeViewModel(int arraignmentsPleasSentencesPages, int judicialOfficerPages, int realtimePages)
        {
            ArraignmentsPleasSentencesPages = arraignmentsPleasSentencesPages;
            JudicialOfficerPages = judicialOfficerPages;
            RealtimePages = realtimePages;
        }
    }
}
