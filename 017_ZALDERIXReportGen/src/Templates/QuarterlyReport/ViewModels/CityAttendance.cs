/*
 * Pairs a city name with a day count. The parameterless form gives an empty name and zero days,
 * which AttendanceViewModel uses for unused slots.
 */
namespace ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels
{
    public class CityAttendance
    {
        public string City { get; }
        public int Days { get; }

        public CityAttendance() : this(string.Empty, 0)
        { }

        public CityAttendance(string city, int days)
        {
            City = city;
            Days = days;
        }
    }
}
