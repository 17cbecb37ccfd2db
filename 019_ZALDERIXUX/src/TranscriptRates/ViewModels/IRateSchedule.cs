/*
 * A transcript rate schedule as the rates window shows it: each rate item carries the one its
 * stored schedule reads as (RateScheduleFederal1ViewModel for the Federal-1 schedule).
 */
namespace ZALDERIX.UX.TranscriptRates.ViewModels
{
    public interface IRateSchedule
    {
    }
}
