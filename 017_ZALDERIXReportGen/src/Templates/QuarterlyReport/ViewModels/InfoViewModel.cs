/*
 * Header data for a quarterly report: the person, the reporting period and the place. Values are
 * stored as given. The booleans derived from TimeSlice, and NotTourOfDuty, let a template branch
 * on a plain true or false without comparing enums or negating.
 */
using ZALDERIX.Domain.Models;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels
{
    using System;
    using Domain;

    public sealed class InfoViewModel : PrintViewModelBase
    {
        public string Name { get; }
        public string EmployeeId { get; }
        public TimeSlice TimeSlice { get; }
        public bool IsMonthly => TimeSlice == TimeSlice.Monthly;
        public bool IsQuarterly => TimeSlice == TimeSlice.Quarterly;
        public bool IsCustom => TimeSlice == TimeSlice.Custom;
        /// <summary>
        /// StartOfQuarter and EndOfQuarter hold whatever range the caller passes, whatever the
        /// TimeSlice. Nothing checks that the start comes before the end.
        /// </summary>
        public DateTime StartOfQuarter { get; }
        public DateTime EndOfQuarter { get; }
        public string District { get; }
        public string DutyStation { get; }
        public bool TourOfDuty { get; }

        public bool NotTourOfDuty => !TourOfDuty;

        public InfoViewModel(string name, string employeeId, TimeSlice timeSlice, DateTime startOfQuarter,
            DateTime endOfQuarter, string district, string dutyStation, bool tourOfDuty)
        {
            Name = name;
            EmployeeId = employeeId;
            TimeSlice = timeSlice;
            StartOfQuarter = startOfQuarter;
            EndOfQuarter = endOfQuarter;
            District = district;
            DutyStation = dutyStation;
            TourOfDuty = tourOfDuty;
        }
    }
}
