/*
 * Builds the attendance section of a quarterly report. City entries are sorted by name. The first
 * seven go into fixed slots CityA to CityG, and the days of any further cities are summed into
 * OtherCityDays. Slots left unused are filled with empty entries. Decimal hour figures are turned
 * into whole numbers with the given rounding method, and the totals are recomputed on each read
 * from those rounded parts. The first constructor only unpacks an AttendanceHours object into the
 * second.
 */
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels
{
    public class AttendanceViewModel
    {
        public CityAttendance CityA { get; }
        public CityAttendance CityB { get; }
        public CityAttendance CityC { get; }
        public CityAttendance CityD { get; }
        public CityAttendance CityE { get; }
        public CityAttendance CityF { get; }
        public CityAttendance CityG { get; }
        public int OtherCityDays { get; }

        public int TotalRecordingDays => CityA.Days + CityB.Days + CityC.Days + CityD.Days + CityE.Days + CityF.Days + CityG.Days + OtherCityDays;

        public JudgeHours JudgeHours { get; }
        public int AdminReportingHours { get; }
        public int AdminOtherHours { get; }
        public int TotalAdminHours => AdminReportingHours + AdminOtherHours;

        public int NonSalaryPreparationHours { get; }
        public int OtherPreparationHours { get; }
        public int TotalPreparationHours => NonSalaryPreparationHours + OtherPreparationHours;
        
        public int TravelHours { get; }

        /// <summary>
        /// From working attendance, AdminA becomes reporting hours, AdminB becomes other admin
        /// hours, NonSalary becomes non-salary preparation, Salary becomes other preparation, and
        /// the travel hours become TravelHours. Judge hours are built from the appearance
        /// attendance with the same rounding method.
        /// </summary>
        public AttendanceViewModel(IEnumerable<CityAttendance> cityAttendances, AttendanceHours attendanceHours,
            RoundingMethod roundingMethod) : this(cityAttendances, new JudgeHours(attendanceHours.AppearanceAttendance, roundingMethod), attendanceHours.WorkingAttendance.AdminA.Value,
            attendanceHours.WorkingAttendance.AdminB.Value, attendanceHours.WorkingAttendance.NonSalary.Value,
            attendanceHours.WorkingAttendance.Salary.Value, attendanceHours.WorkingAttendance.TravelAttendance.Hours.Value, roundingMethod)
        { }

        public AttendanceViewModel(IEnumerable<CityAttendance> cityAttendances, JudgeHours judgeHours, decimal adminReportingHours, decimal adminOtherHours, decimal nonSalaryPreparationHours, decimal otherPreparationHours, decimal travelHours,  RoundingMethod roundingMethod)
        {
            // Sorting by City fixes which city lands in which slot, regardless of input order. A
            // null sequence throws ArgumentNullException.
            var cities = cityAttendances?.OrderBy(c => c.City).ToList() ?? throw new System.ArgumentNullException(nameof(cityAttendances));

            // Worked case: with nine cities, indexes 0 to 6 fill CityA to CityG, and the days of
            // the eighth and ninth cities are added to OtherCityDays. With three cities, CityD to
            // CityG stay null until the defaults below.
            for (var i = 0; i < cities.Count(); i++)
            {
                switch (i)
                {
                    case 0:
                        CityA = cities[0];
                        break;
                    case 1:
                        CityB = cities[1];
                        break;
                    case 2:
                        CityC = cities[2];
                        break;
                    case 3:
                        CityD = cities[3];
                        break;
                    case 4:
                        CityE = cities[4];
                        break;
                    case 5:
                        CityF = cities[5];
                        break;
                    case 6:
                        CityG = cities[6];
                        break;
                    default:
                        OtherCityDays += cities[i].Days;
                        break;
                }
            }

            // Each unused slot gets an entry with an empty name and zero days. This lets
            // TotalRecordingDays and the template read Days without null checks.
            CityA = CityA ?? new CityAttendance();
            CityB = CityB ?? new CityAttendance();
            CityC = CityC ?? new CityAttendance();
            CityD = CityD ?? new CityAttendance();
            CityE = CityE ?? new CityAttendance();
            CityF = CityF ?? new CityAttendance();
            CityG = CityG ?? new CityAttendance();
            JudgeHours = judgeHours ?? throw new System.ArgumentNullException(nameof(judgeHours));

            // Each hours value is rounded separately, so TotalAdminHours and TotalPreparationHours
            // add rounded parts. Under round-half-up, for example, 1.5 and 1.5 give 2 + 2 = 4, not
            // the 3 of the raw sum.
            AdminReportingHours = adminReportingHours.Round(roundingMethod);
            AdminOtherHours = adminOtherHours.Round(roundingMethod);

            NonSalaryPreparationHours = nonSalaryPreparationHours.Round(roundingMethod);
            OtherPreparationHours = otherPreparationHours.Round(roundingMethod);

            TravelHours = travelHours.Round(roundingMethod);
        }
    }
}
