/*
 * Checks two attendance reports over one seeded database. The daily ledger gives every day of a
 * period a row, and one row per hearing on days with hearings, with running totals by judge kind,
 * leave and admin hours. The hearing ledger lists a period's hearings in start-time order with
 * page and hour totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables.Attendance;
using ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Query;
using Extended = ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Query;
using ZALDERIX.Domain.Models.Attendance.Immutable;
using JudgeType = ZALDERIX.Data.Tables.Attendance.Hearing.JudgeTypeEnum;

namespace ZALDERIX.Tests.Reports;

public class AttendanceLedgerTests
{
    /// <summary>
    /// Every hearing gets 10 ordinary and 4 realtime pages, and each (start, end) pair becomes a
    /// time span on the hour.
    /// </summary>
    private static Hearing NewHearing(string city, JudgeType judge, bool substitute, decimal hours, params (int, int)[] spans) =>
        new()
        {
            City = city, JudgeInitials = "JD", JudgeType = judge, IsSubstitute = substitute, Hours = hours,
            OrdinaryPages = 10, RealtimePages = 4, CaseNumber = "CR-1", HearingType = "Trial",
            HearingTimeSpans = spans.Select(s => new HearingTimeSpan
            {
                Start = new ClockTime(s.Item1, 0), End = new ClockTime(s.Item2, 0)
            }).ToList()
        };

    /// <summary>
    /// The February hearing lies outside both periods tested.
    /// </summary>
    private static ReportsDatabase Database() => new(
        new Day
        {
            EntryDate = (ZALDERIX.Domain.Models.DateOnly)new DateTime(2024, 1, 2), HoursAdminA = 1m,
            Hearings = new List<Hearing>
            {
                NewHearing("Miami", JudgeType.District, false, 2m, (13, 14), (10, 11)),
                NewHearing("Tampa", JudgeType.Magistrate, true, 1.5m, (9, 10))
            }
        },
        new Day { EntryDate = (ZALDERIX.Domain.Models.DateOnly)new DateTime(2024, 1, 3), LeaveHours = 8m, Hearings = new List<Hearing>() },
        new Day
        {
            EntryDate = (ZALDERIX.Domain.Models.DateOnly)new DateTime(2024, 2, 1),
            Hearings = new List<Hearing> { NewHearing("Miami", JudgeType.District, false, 3m) }
        });

    [Fact]
    public async Task Lists_every_day_of_the_period_with_one_row_per_appearance()
    {
        using var db = Database();
        var report = await new AttendanceLedgerReportQueryService(db.Builder)
            .GenerateReport(new QueryOptions(new DateTime(2024, 1, 1), new DateTime(2024, 1, 7)), default);

        // The seven days of the period give 8 rows, because the day with two hearings takes two
        // rows.
        Assert.Equal(8, report.Items.Count);
        var day = report.Items.Where(i => i.Date.ToDateTime() == new DateTime(2024, 1, 2)).ToList();
        Assert.Equal(new[] { "Miami", "Tampa" }, day.Select(i => i.Appearance.Location));
        // The appearance total is 2 + 1.5 = 3.5, and the grand total adds the 1 admin hour for
        // 4.5. Admin hours appear on the day's first row only.
        Assert.Equal((3.5m, 4.5m, 0m), (day[0].DailyAppearanceTotal.Value, day[0].DailyGrandTotal.Value, day[1].AdminA));
        Assert.True(report.Items.Last().IsWeekendOrHoliday);

        var total = report.GetPages(33).Single().RunningTotal;
        // The district hearing's 2 hours count as judge official and the substitute magistrate's
        // 1.5 as magistrate substitute. The total is 2 + 1.5 + 8 leave + 1 admin = 12.5.
        Assert.Equal((2m, 1.5m, 8m, 12.5m), (total.AppearanceAccumulable.JudgeOfficial,
            total.AppearanceAccumulable.MagistrateSubstitute, total.Leave, total.Total));
    }

    [Fact]
    public async Task Extended_ledger_lists_the_hearings_of_the_period_by_start_time()
    {
        using var db = Database();
        var report = await new Extended.AttendanceHearingLedgerReportQueryService(db.Builder)
            .GenerateReport(new Extended.QueryOptions(fromDate: new DateTime(2024, 1, 1), toDate: new DateTime(2024, 1, 31)), default);

        // Tampa starts at 9 and Miami's earliest span at 10, even though Miami's spans are seeded
        // out of order. Miami runs from its earliest start to its latest end.
        Assert.Equal(new[] { "Tampa", "Miami" }, report.Items.Select(i => i.PlaceOfAttendance));
        Assert.Equal((new ClockTime(10, 0), new ClockTime(14, 0)), (report.Items[1].StartTime.Value, report.Items[1].EndTime.Value));
        var total = report.GetPages(1).Last().RunningTotal;
        // With one hearing per page, the last page's running total covers both: 10 + 10 ordinary
        // pages, 4 + 4 realtime pages and 2 + 1.5 hours.
        Assert.Equal((20, 8, 3.5m), (total.EstimatedOrdinaryPages, total.EstimatedRealtimePages, total.Hours));
        Assert.Equal(ReportsDatabase.Reporter, report.Header.NameOfReporter);
    }
}
