/*
 * Describes one worksheet row of the attendance export, made from one domain item with no paging
 * or date grouping. DisplayName gives each column a readable name, and XlsxFormat attaches a
 * number format to the hour columns. Unlike the printed rows, every row here carries its own date
 * and there are no daily or judge totals.
 */
using System;
using System.ComponentModel;

namespace ZALDERIX.ReportGen.AttendanceLedger.ViewModels
{
    public sealed class XlsxItemViewModel
    {
        /// <summary>
        /// One shared format string keeps all twelve hour columns consistent; in Excel's 0.00 code,
        /// 7.5 shows as 7.50 and 1.234 as 1.23.
        /// </summary>
        private const string HourFormat = "0.00";

        [DisplayName("Date")]
        public DateTime Date { get; }

        [DisplayName("Is Holiday Or Weekend")]
        public bool IsWeekendOrHoliday { get; }

        [DisplayName("Location")]
        public string Location { get; }

        [DisplayName("Judge")]
        public string Judge { get; }

        /// <summary>
        /// RealtimePages is a count rather than hours, so it has no hour format.
        /// </summary>
        [DisplayName("Realtime Pages")]
        public int RealtimePages { get; }

        [DisplayName("Judge Official")]
        [XlsxFormat(HourFormat)]
        public decimal JudgeOfficial { get; }

        [DisplayName("Judge Substitute")]
        [XlsxFormat(HourFormat)]
        public decimal JudgeSubstitute { get; }

        [DisplayName("Magistrate Official")]
        [XlsxFormat(HourFormat)]
        public decimal MagistrateOfficial { get; }

        [DisplayName("Magistrate Substitute")]
        [XlsxFormat(HourFormat)]
        public decimal MagistrateSubstitute { get; }

        [DisplayName("Other Official")]
        [XlsxFormat(HourFormat)]
        public decimal OtherOfficial { get; }

        [DisplayName("Other Substitute")]
        [XlsxFormat(HourFormat)]
        public decimal OtherSubstitute { get; }

        [DisplayName("Admin A")]
        [XlsxFormat(HourFormat)]
        public decimal AdminA { get; }

        [DisplayName("Admin B")]
        [XlsxFormat(HourFormat)]
        public decimal AdminB { get; }

        [DisplayName("Non-Salary Transcripts")]
        [XlsxFormat(HourFormat)]
        public decimal NonSalary { get; }

        [DisplayName("Salary Transcripts")]
        [XlsxFormat(HourFormat)]
        public decimal Salary { get; }

        [DisplayName("Leave")]
        [XlsxFormat(HourFormat)]
        public decimal Leave { get; }

        [DisplayName("Travel")]
        [XlsxFormat(HourFormat)]
        public decimal Travel { get; }

        public XlsxItemViewModel(ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain.Item item)
        {
            // The constructor copies each field from the item and its Appearance with no
            // calculation; the Date conversion is the only transformation.
            Date = item.Date.ToDateTime();
            IsWeekendOrHoliday = item.IsWeekendOrHoliday;
            Location = item.Appearance.Location;
            Judge = item.Appearance.Judge;
            RealtimePages = item.Appearance.RealtimePages;
            JudgeOfficial = item.Appearance.JudgeOfficial;
            JudgeSubstitute = item.Appearance.JudgeSubstitute;
            MagistrateOfficial = item.Appearance.MagistrateOfficial;
            MagistrateSubstitute = item.Appearance.MagistrateSubstitute;
            OtherOfficial = item.Appearance.OtherOfficial;
            OtherSubstitute = item.Appearance.OtherSubstitute;
            AdminA = item.AdminA;
            AdminB = item.AdminB;
            NonSalary = item.NonSalaryTranscript;
            Salary = item.SalaryTranscript;
            Leave = item.Leave;
            Travel = item.Travel;
        }
    }
}
