/*
 * Shows render progress as a status string that report preparation sets directly or that follows a
 * report's RenderUpdated event.
 */
using ReactiveUI;
using ZALDERIX.ReportGen;


namespace ZALDERIX.UX.Print.ReportProgress.ViewModels
{
    public static class StatusMessages
    {
        public static readonly string RunningQuery = "Running query...";
    }

    public sealed class ReportProgressViewModel : UXViewModel
    {
        private string _status;

        public string Status
        {
            get => _status;
            set => this.RaiseAndSetIfChanged(ref _status, value);
        }

        public void RegisterReport(Report report)
        {
            // Adds one handler per call; for page 3 of 10, Status becomes "Rendering page 3 of
            // 10...".
            report.RenderUpdated += (s, e) =>
            {
                Update(e);
            };
        }

        private void Update(ZALDERIX.ReportGen.ReportProgress reportProgress)
        {
            Status =
                $"Rendering page {reportProgress.CurrentPage} of {reportProgress.TotalPages}...";
        }
    }
}
