namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class StatementHeaderViewModel
    {
        public string Name { get; }

        public string EmployeeId { get; }

        public string District { get; }

        public string DutyStation { get; }

        public int Year { get; }

        public StatementHeaderViewModel(string name, string employeeId, string district, string dutyStation, int year)
        {
            Name = name;
            EmployeeId = employeeId;
            District = district;
            DutyStation = dutyStation;
            Year = year;
        }
    }
}
