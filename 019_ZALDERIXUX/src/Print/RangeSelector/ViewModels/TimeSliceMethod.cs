/*
 * How a print range is picked: by quarter, month, year, or a custom span.
 */
namespace ZALDERIX.UX.Print.RangeSelector.ViewModels
{
    public enum TimeSliceMethod { Quarter, Month, Year, Custom }
}
