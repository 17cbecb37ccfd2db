/*
 * Checks how a day and its hearings compute attendance from reactive lists. Hearings and time
 * spans sit in DynamicData source lists handed to the constructors, so adding or removing items
 * changes the computed totals. The day's date reaches hearings already in its list, and a time
 * span keeps its end from falling before its start. A day snapshot mapped in and read back must
 * come out equal to what went in.
 */
using System;
using DynamicData;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Tests.Domain.Models.Attendance
{
    public class DayTests
    {
        private static Hearing NewHearing(string city, JudgeKind judge, bool substitute, decimal hours)
        {
            // The hearing gets an empty span list, so its hours come only from the Hours value set
            // below.
            var hearing = new Hearing(new SourceList<HearingTimeSpan>());
            hearing.City.Value = city;
            hearing.JudgeInfo.Kind.Value = judge;
            hearing.CoveredBySubstitute.Value = substitute;
            hearing.Hours.Value = hours;
            return hearing;
        }

        [Fact]
        public void Attendance_hours_of_a_day_add_working_hours_and_hearings_that_have_a_city()
        {
            var hearings = new SourceList<Hearing>();
            var day = new Day(hearings);
            day.WorkingAttendance.Salary.Value = 6m;
            day.WorkingAttendance.TravelAttendance.Hours.Value = 1.25m;

            hearings.Add(NewHearing("Atlanta", JudgeKind.District, false, 2m));
            hearings.Add(NewHearing("Rome", JudgeKind.Magistrate, true, 1.5m));
            hearings.Add(NewHearing(" ", JudgeKind.Other, false, 3m));

            // A hearing not covered by a substitute is counted in the first value and a covered
            // one in the second.
            Assert.Equal(new JudgeAttendance(2m, 0m), day.TotalAppearanceAttendance.Judge.Value);
            Assert.Equal(new JudgeAttendance(0m, 1.5m), day.TotalAppearanceAttendance.Magistrate.Value);
            // Six salary hours plus 1.25 travel plus the 2 and 1.5 hours of the hearings with a
            // city give 10.75; the 3 hours of the hearing whose city is only a space are left out.
            Assert.Equal(10.75m, day.TotalAttendanceHours.Total.Value);
            hearings.RemoveAt(0);
            // Removing the first hearing takes its 2 hours off, 10.75 minus 2 giving 8.75, so the
            // total follows the list.
            Assert.Equal(8.75m, day.TotalAttendanceHours.Total.Value);
        }

        [Fact]
        public void A_hearing_added_to_a_day_snapshots_with_that_day_s_date()
        {
            var hearings = new SourceList<Hearing>();
            var day = new Day(hearings);
            var hearing = NewHearing("Macon", JudgeKind.District, false, 1m);
            hearings.Add(hearing);

            // The date is set after the hearing joins the list, so the day must pass later date
            // changes on to hearings it already holds.
            day.Date.Value = DateOnly.FromDateTime(new DateTime(2024, 5, 6));

            Assert.Equal(day.Date.Value, hearing.GetSnapshot().Date);
        }

        [Fact]
        public void Hearing_time_spans_give_hours_earliest_start_and_latest_stop()
        {
            var spans = new SourceList<HearingTimeSpan>();
            var hearing = new Hearing(spans);
            spans.Add(new HearingTimeSpan(0, new ClockTime(9, 0), new ClockTime(10, 30)));
            spans.Add(new HearingTimeSpan(0, new ClockTime(13, 0), new ClockTime(14, 0)));

            // The spans last 1.5 and 1 hours, giving 2.5; earliest start and latest stop are taken
            // across both spans.
            Assert.Equal(2.5m, hearing.HoursFromHearingTimeSpans.Value);
            Assert.Equal(new ClockTime(9, 0), hearing.EarliestStart.Value);
            Assert.Equal(new ClockTime(14, 0), hearing.LatestStop.Value);
        }

        [Fact]
        public void A_start_after_the_end_moves_the_end_along()
        {
            // Constructed with an end before its start, the span sets its end equal to the start.
            var span = new HearingTimeSpan(0, new ClockTime(11, 0), new ClockTime(10, 0));
            Assert.Equal(new ClockTime(11, 0), span.End.Value);

            // Moving the start past the end drags the end along, leaving a zero duration.
            span.Start.Value = new ClockTime(12, 0);
            Assert.Equal(new ClockTime(12, 0), span.End.Value);
            Assert.Equal(TimeSpan.Zero, span.Duration.Value);
        }

        [Fact]
        public void Day_snapshot_round_trips_its_own_values()
        {
            var day = new Day(new SourceList<Hearing>());
            var snapshot = new DaySnapshot(DateOnly.FromDateTime(new DateTime(2024, 2, 3)), true, 1.5m, Array.Empty<HearingSnapshot>(),
                WorkingAttendanceSnapshot.Empty, new FTREventSnapshot(1m, 0.5m, "Grand jury"), "Closed early");

            // MapFromSnapshot returns the day, so its snapshot can be taken in the same
            // expression; hearings are left out of the comparison.
            Assert.Equal(snapshot, day.MapFromSnapshot(snapshot).GetSnapshotIgnoreHearings());
            // The snapshot's date falls on a Saturday and its second value is also true, so this
            // assertion does not show which of the two sets IsWeekend.
            Assert.True(day.IsWeekend.Value);
        }
    }
}
