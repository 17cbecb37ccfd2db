using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Domain.Models.Attendance
{
    /// <summary>
    /// One day of attendance: the working hours, the hearings held and their appearance time, and
    /// the day's notes. The totals follow every change to the hearings and hours. A hearing counts
    /// towards the appearance totals only once it has a city.
    /// </summary>
    public sealed class Day : ReactiveDomainModel, IUnique<DateOnly>
    {
        IReadOnlyValueObservable<DateOnly> IUnique<DateOnly>.Id => Date;

        public IValueObservable<DateOnly> Date { get; }
        public IReadOnlyValueObservable<bool> IsWeekend { get; }
        public IValueObservable<bool> IsHoliday { get; }
        public IValueObservable<decimal> HoursClosed { get; }
        public IObservableList<Hearing> Hearings { get; } // Relationship
        public WorkingAttendance WorkingAttendance { get; }
        public FTREvent FTREvent { get; }
        public IValueObservable<string> Notes { get; }

        public AppearanceAttendance TotalAppearanceAttendance { get; } // Derived from the hearings
        public AttendanceHours TotalAttendanceHours { get; }            // Working plus appearance
        public IReadOnlyValueObservable<int> TotalOrdinaryPages { get; }
        public IReadOnlyValueObservable<int> TotalRealtimePages { get; }

        public Day(IObservableList<Hearing> hearings)
            : this(default(DateOnly), false, 0m, hearings, new WorkingAttendance(), new FTREvent(), null)
        {
        }

        public Day(DateOnly date, bool isHoliday, decimal hoursClosed, IObservableList<Hearing> hearings, WorkingAttendance workingAttendance, FTREvent ftrEvent, string notes)
        {
            Date = ObservableProperty(date);
            IsWeekend = Date.Select(d => d.IsWeekend).ToCached();
            IsHoliday = ObservableProperty(isHoliday);
            HoursClosed = ObservableProperty(hoursClosed, AttendanceCoercers.RoundHours);
            Hearings = hearings ?? throw new ArgumentNullException(nameof(hearings));
            WorkingAttendance = workingAttendance ?? throw new ArgumentNullException(nameof(workingAttendance));
            FTREvent = ftrEvent ?? throw new ArgumentNullException(nameof(ftrEvent));
            Notes = ObservableProperty(notes);

            // Reference linkage
            var hearingChanges = Hearings.Connect();
            hearingChanges.OnItemAdded(h => h.Day.Model.Value = this).Subscribe();

            var appearance = hearingChanges.DynamicCombineLatest(
                memberSelector: h => Observable.CombineLatest(h.City, h.AppearanceAttendance.Judge, h.AppearanceAttendance.Magistrate, h.AppearanceAttendance.Other,
                    (city, judge, magistrate, other) => string.IsNullOrWhiteSpace(city)
                        ? AppearanceAttendanceSnapshot.Empty
                        : new AppearanceAttendanceSnapshot(judge, magistrate, other)).ToCached(),
                latestResultSelector: all => all.Aggregate(AppearanceAttendanceSnapshot.Empty, (acc, next) =>
                    new AppearanceAttendanceSnapshot(acc.District + next.District, acc.Magistrate + next.Magistrate, acc.Other + next.Other)),
                initialValue: AppearanceAttendanceSnapshot.Empty)
                .ToCached();

            TotalAppearanceAttendance = new AppearanceAttendance(
                appearance.Select(a => a.District).ToCached(),
                appearance.Select(a => a.Magistrate).ToCached(),
                appearance.Select(a => a.Other).ToCached());
            TotalAttendanceHours = new AttendanceHours(WorkingAttendance, TotalAppearanceAttendance);

            TotalOrdinaryPages = hearingChanges.DynamicCombineLatest(h => h.Pages.Ordinary, pages => pages.Sum()).ToCached();
            TotalRealtimePages = hearingChanges.DynamicCombineLatest(h => h.Pages.Realtime, pages => pages.Sum()).ToCached();
        }

        /// <summary>The cities of the day's hearings that count towards attendance, each named once.</summary>
        public IEnumerable<string> GetCitiesOfAttendance()
            => Hearings.Items.Where(h => h.CountsTowardsAttendance).Select(h => h.City.Value).Distinct();

        /// <summary>A snapshot of the day's own values, with no hearings.</summary>
        public DaySnapshot GetSnapshotIgnoreHearings()
            => new DaySnapshot(Date.Value,
                               IsHoliday.Value,
                               HoursClosed.Value,
                               Enumerable.Empty<HearingSnapshot>(),
                               WorkingAttendance.GetSnapshot(),
                               FTREvent.GetSnapshot(),
                               Notes.Value);

        /// <summary>Empties the day's own values, keeping its date; its hearings are left to the caller.</summary>
        public void Clear() => MapFromSnapshot(new DaySnapshot(Date.Value));

        /// <summary>Writes a snapshot's own values into this day; its hearings are left to the caller.</summary>
        public Day MapFromSnapshot(DaySnapshot daySnapshot)
        {
            if (daySnapshot == null)
                throw new ArgumentNullException(nameof(daySnapshot));

            Date.Value = daySnapshot.Date;
            IsHoliday.Value = daySnapshot.IsHoliday;
            HoursClosed.Value = daySnapshot.HoursClosed;
            WorkingAttendance.MapFromSnapshot(daySnapshot.WorkingAttendance);
            FTREvent.MapFromSnapshot(daySnapshot.FTREvent);
            Notes.Value = daySnapshot.Notes;
            return this;
        }
    }
}
