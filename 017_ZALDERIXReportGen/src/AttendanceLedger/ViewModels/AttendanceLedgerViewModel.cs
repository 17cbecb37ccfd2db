/*
 * Shapes one attendance ledger page for printing. AttendanceLedgerViewModel takes a shared header
 * and one ledger page. It turns the page's items into display rows and wraps the page total and
 * running total in TimeAttendanceViewTotal. Rows are grouped by date, so only the first row of
 * each date carries the date and the daily totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Documents.Core;
using ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.AttendanceLedger.ViewModels
{
    public sealed class AttendanceLedgerViewModel : PrintViewModelBase
    {
        public LedgerHeaderViewModel Header { get; }
        public IEnumerable<TimeAttendanceViewItem> TimeAttendances { get; }
        public TimeAttendanceViewTotal PageTotal { get; }
        public TimeAttendanceViewTotal RunningTotal { get; }

        public AttendanceLedgerViewModel(LedgerHeaderViewModel header, ILedgerPage<Item, Accumulable> page)
        {
            Header = header;
            // TimeAttendances is a lazy iterator over page.Items, so the grouping runs again each
            // time the view enumerates it, and page.Items must stay enumerable for as long as this
            // view model is in use.
            TimeAttendances = GenerateViewItems(page.Items);
            PageTotal = new TimeAttendanceViewTotal(page.PageTotal);
            // Both totals are taken as already computed by the page; nothing is summed here.
            RunningTotal = new TimeAttendanceViewTotal(page.RunningTotal);
        }

        /// <summary>
        /// An inner method to generate a view model back from the items.
        /// </summary>
        /// <param name="items">The sequence of items to consider.</param>
        /// <returns>A sequence of the view models bound to the view.</returns>
        private static IEnumerable<TimeAttendanceViewItem> GenerateViewItems(IEnumerable<Item> items)
        {
            // GroupBy keeps groups in the order each date first appears and keeps items in source
            // order within a group. It also merges non-adjacent items that share a date into one
            // group. For dates A, A, B the rows come out as (A, first), (A, not first), (B,
            // first).
            foreach (var grouping in items.GroupBy(i => i.Date))
            {
                bool first = true;
                foreach (var subitem in grouping)
                {
                    // first is true only for the opening item of each date group, so that row
                    // alone carries the date and the daily totals.
                    yield return new TimeAttendanceViewItem(subitem, first);
                    first = false;
                }
            }
        }
    }

    public sealed class TimeAttendanceViewItem : PrintViewModelBase
    {
        public DateTime? Date { get; }
        public bool IsWeekend { get; }
        public string Location { get; }
        public string Judge { get; }
        public int RealtimePages { get; }
        public decimal JudgeOfficial { get; }
        public decimal JudgeSubstitute { get; }
        public decimal MagistrateOfficial { get; }
        public decimal MagistrateSubstitute { get; }
        public decimal OtherOfficial { get; }
        public decimal OtherSubstitute { get; }
        public decimal? JudgeTotals { get; }
        public decimal AdminA { get; }
        public decimal AdminB { get; }
        public decimal NonSalary { get; }
        public decimal Salary { get; }
        public decimal Leave { get; }
        public decimal Travel { get; }
        public decimal? Total { get; }

        public TimeAttendanceViewItem(Item item, bool isLeadingRow)
        {
            // Only a leading row sets Date, JudgeTotals and Total; the other rows leave them null
            // so each date shows them once. In the example above, the second A row has all three
            // null.
            if (isLeadingRow)
            {
                Date = item.Date.ToDateTime();
                JudgeTotals = item.DailyAppearanceTotal;
                Total = item.DailyGrandTotal;
            }

            // The remaining columns are filled on every row, including rows that repeat a date.
            IsWeekend = item.IsWeekendOrHoliday;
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

    /// <summary>
    /// Every value is non-nullable and copied straight from an Accumulable, so a totals row never
    /// holds null, unlike a non-leading item row.
    /// </summary>
    public sealed class TimeAttendanceViewTotal
    {
        public int RealtimePages { get; }
        public decimal JudgeOfficial { get; }
        public decimal JudgeSubstitute { get; }
        public decimal MagistrateOfficial { get; }
        public decimal MagistrateSubstitute { get; }
        public decimal OtherOfficial { get; }
        public decimal OtherSubstitute { get; }
        public decimal JudgeTotals { get; }
        public decimal AdminA { get; }
        public decimal AdminB { get; }
        public decimal NonSalary { get; }
        public decimal Salary { get; }
        public decimal Leave { get; }
        public decimal Travel { get; }
        public decimal Total { get; }

        public TimeAttendanceViewTotal(Accumulable accumulable)
        {
            RealtimePages = accumulable.AppearanceAccumulable.RealtimePages;
            JudgeOfficial = accumulable.AppearanceAccumulable.JudgeOfficial;
            JudgeSubstitute = accumulable.AppearanceAccumulable.JudgeSubstitute;
            MagistrateOfficial = accumulable.AppearanceAccumulable.MagistrateOfficial;
            MagistrateSubstitute = accumulable.AppearanceAccumulable.MagistrateSubstitute;
            OtherOfficial = accumulable.AppearanceAccumulable.OtherOfficial;
            OtherSubstitute = accumulable.AppearanceAccumulable.OtherSubstitute;
            // JudgeTotals takes the appearance subtotal and Total takes the whole accumulable's
            // total, matching the item row's DailyAppearanceTotal and DailyGrandTotal columns.
            JudgeTotals = accumulable.AppearanceAccumulable.Total;
            AdminA = accumulable.AdminA;
            AdminB = accumulable.AdminB;
            NonSalary = accumulable.NonSalaryTranscript;
            Salary = accumulable.SalaryTranscript;
            Leave = accumulable.Leave;
            Travel = accumulable.Travel;
            Total = accumulable.Total;
        }
    }
}
