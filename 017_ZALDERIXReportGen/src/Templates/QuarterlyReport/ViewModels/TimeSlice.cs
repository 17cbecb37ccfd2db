/*
 * The span a quarterly report covers, as its info section marks it: a month, a quarter, or another
 * span (ThreeQuarters for a longer range; Custom for any other).
 */
namespace ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels
{
    public enum TimeSlice
    {
        Monthly,
        Quarterly,
        Custom,
        ThreeQuarters
    }
}
