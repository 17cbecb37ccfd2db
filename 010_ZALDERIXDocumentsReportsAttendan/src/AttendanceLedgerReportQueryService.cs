/*
 * Builds the attendance ledger for every day of the period. A recorded day gives one item per
 * appearance (its hearings, then the day's other-judge hours), the first of which also carries the
 * day's time-study hours and totals; a day with no record gives one blank item. Day keys are the
 * domain's own DateOnly, stored as text, so days are matched to the period in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables.Attendance;
using ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Domain;

namespace ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Query
{
    public sealed class AttendanceLedgerReportQueryService
    {
        private readonly DataContextBuilder _dataContextBuilder;

        public AttendanceLedgerReportQueryService(DataContextBuilder dataContextBuilder)
        {
            _dataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
        }

        public async Task<AttendanceLedgerReport> GenerateReport(QueryOptions options, CancellationToken ct)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            using var context = _dataContextBuilder.GetInstance();

            var days = (await context.DbContext.Days
                    .AsNoTracking()
                    .Include(d => d.Hearings)
                    .ToListAsync(ct)
                    .ConfigureAwait(false))
                .Where(d => d.EntryDate.ToDateTime() >= options.Start.Date && d.EntryDate.ToDateTime() <= options.End.Date)
                .ToDictionary(d => d.EntryDate.ToDateTime());

            var items = new List<Item>();
            for (var date = options.Start.Date; date <= options.End.Date; date = date.AddDays(1))
            {
                var isWeekend = date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
                items.AddRange(days.TryGetValue(date, out var day)
                    ? GetItems(day, isWeekend)
                    : new[] { new Item((DateOnly)date) with { IsWeekendOrHoliday = isWeekend } });
            }

            return new AttendanceLedgerReport(new Header(options.Start, options.End), items);
        }

        private static IEnumerable<Item> GetItems(Day day, bool isWeekend)
        {
            var appearances = (day.Hearings ?? new List<Hearing>())
                .OrderBy(h => h.Id)
                .Select(GetAppearance)
                .ToList();
            if (day.OthersOfficial != 0M || day.OthersSubstitute != 0M)
            {
                appearances.Add(new Appearance() with
                {
                    Judge = day.OthersSpecify ?? string.Empty,
                    OtherOfficial = day.OthersOfficial,
                    OtherSubstitute = day.OthersSubstitute
                });
            }

            var blank = new Item(day.EntryDate) with { IsWeekendOrHoliday = isWeekend || day.IsHoliday };
            decimal? appearanceTotal = appearances.Count == 0 ? null : appearances.Sum(a => a.Total);
            var first = blank with
            {
                Appearance = appearances.FirstOrDefault() ?? new Appearance(),
                DailyAppearanceTotal = appearanceTotal,
                AdminA = day.HoursAdminA,
                AdminB = day.HoursAdminB,
                NonSalaryTranscript = day.HoursNonSalary,
                SalaryTranscript = day.HoursSalary,
                Leave = day.LeaveHours,
                Travel = day.HoursTravel
            };
            yield return first with { DailyGrandTotal = appearanceTotal.GetValueOrDefault() + first.DailyTimestudyTotal };

            foreach (var appearance in appearances.Skip(1))
            {
                yield return blank with { Appearance = appearance };
            }
        }

        private static Appearance GetAppearance(Hearing hearing)
        {
            decimal HoursIf(Hearing.JudgeTypeEnum judgeType, bool substitute) =>
                hearing.JudgeType == judgeType && hearing.IsSubstitute == substitute ? hearing.Hours : 0M;

            return new Appearance(
                hearing.City ?? string.Empty,
                hearing.JudgeInitials ?? string.Empty,
                hearing.RealtimePages,
                HoursIf(Hearing.JudgeTypeEnum.District, false),
                HoursIf(Hearing.JudgeTypeEnum.District, true),
                HoursIf(Hearing.JudgeTypeEnum.Magistrate, false),
                HoursIf(Hearing.JudgeTypeEnum.Magistrate, true),
                HoursIf(Hearing.JudgeTypeEnum.Other, false),
                HoursIf(Hearing.JudgeTypeEnum.Other, true));
        }
    }
}
