/*
 * Holds the reporter's name, employee id, district, duty station and calendar year for a statement
 * header. Two constructor parameters are stored under shorter names: officialDutyStation as
 * DutyStation and calendarYear as Year. None of the values is checked, so any string may be null.
 */
namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class StatementHeaderViewModel
    {
        public string Name { get; }

        public string EmployeeId { get; }

        public string District { get; }

        public string DutyStation { get; }

        public int Year { get; }

        public StatementHeaderViewModel(string nameOfReporter, string employeeId, string district, string officialDutyStation, int calendarYear)
        {
            Name = nameOfReporter;
            EmployeeId = employeeId;
            District = district;
            DutyStation = officialDutyStation;
            Year = calendarYear;
        }
    }
}
