/*
 * MainFrame's transcript-rate settings service: set up at start, its window closed with MainFrame.
 */
using ZALDERIX.UX.TranscriptRates;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        partial void InitializeTranscriptRates()
        {
            TranscriptRateSettingsService.Instance = new TranscriptRateSettingsService(DataContextBuilder);
            FormClosed += (s, a) => TranscriptRateSettingsService.Instance.EnsureViewClosed();
        }
    }
}
