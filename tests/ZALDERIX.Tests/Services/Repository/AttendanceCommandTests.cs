/*
 * Pushes repository commands for cities, hearing types, judges, days, hearings and hearing time
 * spans through a test host, then reads the database back to check each add, edit and remove.
 * Later commands find rows by the Id carried by the add command or model, so each test pushes in
 * an order where the row already exists. The last test disconnects the roaming session and checks
 * that local option commands still write while a database command throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DynamicData;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data.Tables;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Domain.Models.Attendance.Immutable;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using Day = ZALDERIX.Domain.Models.Attendance.Day;
using Hearing = ZALDERIX.Domain.Models.Attendance.Hearing;
using JudgeKind = ZALDERIX.Domain.Models.Attendance.JudgeKind;
using HearingTimeSpan = ZALDERIX.Domain.Models.Attendance.HearingTimeSpan;

namespace ZALDERIX.Tests.Services.Repository
{
    public class AttendanceCommandTests
    {
        [Fact]
        public async Task CityIsAddedEditedAndRemoved()
        {
            using var host = new RepositoryHost();
            var seen = new List<ContextCommand<AddCityCommand>>();
            // Collects every AddCityCommand published on the messenger. Assert.Same then checks
            // that the very instance pushed is published, wrapped in a context command.
            using var subscription = host.Messenger.Messenger.Commands.OfCommandType<AddCityCommand>().Subscribe(seen.Add);
            var add = new AddCityCommand("Atlanta");
            await host.Push(add);
            Assert.Same(add, Assert.Single(seen).Command);

            await host.Push(new EditCityCommand(add.Id, "Macon"));
            // The add command's Id is the stored city's Id, so edit and remove find the row by it.
            Assert.Equal("Macon", host.Read(db => db.Cities.Single(c => c.Id == add.Id).CityName));
            await host.Push(new RemoveCityCommand(add.Id));
            Assert.False(host.Read(db => db.Cities.Any(c => c.Id == add.Id)));
        }

        [Fact]
        public async Task HearingTypeIsAddedUpdatedAndRemoved()
        {
            using var host = new RepositoryHost();
            var add = new AddHearingTypeCommand("Zoning review");
            await host.Push(add);
            await host.Push(new UpdateHearingTypeCommand(add.Id, "Zoning appeal"));
            Assert.Equal("Zoning appeal", host.Read(db => db.HearingTypes.Single(h => h.Id == add.Id).Hearing));
            await host.Push(new RemoveHearingTypeCommand(add.Id));
            Assert.False(host.Read(db => db.HearingTypes.Any(h => h.Id == add.Id)));
        }

        [Fact]
        public async Task JudgeIsAddedUpdatedAndRemoved()
        {
            using var host = new RepositoryHost();
            var add = new AddJudgeCommand(" ABCD ", JudgeKind.Magistrate);
            await host.Push(add);
            Assert.Equal(("ABC", JudgeKind.Magistrate), host.Read(db => db.Judges.Where(j => j.Id == add.Id).AsEnumerable().Select(j => (j.Initials, j.JudgeKind.ToDomain())).Single()));

            await host.Push(new UpdateJudgeCommand(add.Id, "XY", JudgeKind.Other));
            Assert.Equal(("XY", JudgeKind.Other), host.Read(db => db.Judges.Where(j => j.Id == add.Id).AsEnumerable().Select(j => (j.Initials, j.JudgeKind.ToDomain())).Single()));
            await host.Push(new RemoveJudgeCommand(add.Id));
            Assert.False(host.Read(db => db.Judges.Any(j => j.Id == add.Id)));
        }

        private static Day NewDay(DateOnly date, string notes)
        {
            // Builds a day whose hearing list is empty; the tests save it through snapshots that
            // ignore hearings.
            var day = new Day(new SourceList<Hearing>().AsObservableList());
            day.Date.Value = date;
            day.Notes.Value = notes;
            return day;
        }

        [Fact]
        public async Task DayIsAddedUpdatedEnsuredAndRemoved()
        {
            using var host = new RepositoryHost();
            var date = DateOnly.FromDateTime(new DateTime(2025, 3, 4));
            var next = DateOnly.FromDateTime(new DateTime(2025, 3, 5));
            await host.Push(new AddOrUpdateDayIgnoreHearingsCommand(NewDay(date, "first").GetSnapshotIgnoreHearings()));
            await host.Push(new AddOrUpdateDayIgnoreHearingsCommand(NewDay(date, "second").GetSnapshotIgnoreHearings()));
            // The second add-or-update overwrote the notes with second. Ensuring the existing day
            // keeps those notes and does not store ignored, while ensuring the next day creates it
            // with no notes.
            await host.Push(new EnsureDayExistsCommand(NewDay(date, "ignored").GetSnapshotIgnoreHearings()), new EnsureDayExistsCommand(new DaySnapshot(next)));
            Assert.Equal(new[] { "second", null }, host.Read(db => db.Days.OrderBy(d => d.EntryDate).Select(d => d.Notes).ToList()));

            await host.Push(new RemoveDayCommand(date));
            // Removing by date leaves only the next day.
            Assert.Equal(new[] { next }, host.Read(db => db.Days.Select(d => d.EntryDate).ToList()));
        }

        [Fact]
        public async Task HearingAndTimeSpansAreAddedUpdatedAndRemoved()
        {
            using var host = new RepositoryHost();
            var day = NewDay(DateOnly.FromDateTime(new DateTime(2025, 3, 4)), null);
            // No command of its own saves this span; it reaches the database along with its
            // hearing.
            var span = new HearingTimeSpan(0, new ClockTime(9, 0), new ClockTime(10, 0));
            var spans = new SourceList<HearingTimeSpan>();
            spans.Add(span);
            var hearing = new Hearing(day, spans.AsObservableList());
            hearing.City.Value = "Atlanta";
            // As the day editor pushes them: the day, then its hearings.
            await host.Push<IRepositoryCommand>(new AddOrUpdateDayIgnoreHearingsCommand(day.GetSnapshotIgnoreHearings()), new AddHearingCommand(hearing));

            // The new city and the first span's later end are saved by UpdateHearingCommand,
            // pushed with the day again, as the Macon and 11 o'clock assertions show.
            hearing.City.Value = "Macon";
            span.End.Value = new ClockTime(11, 0);
            await host.Push<IRepositoryCommand>(new AddOrUpdateDayIgnoreHearingsCommand(day.GetSnapshotIgnoreHearings()), new UpdateHearingCommand(hearing));
            var extra = new HearingTimeSpan(0, new ClockTime(13, 0), new ClockTime(14, 0));
            // The extra span is tied to the saved hearing through its Hearing model before its own
            // command adds it.
            extra.Hearing.Model.Value = hearing;
            await host.Push(new AddHearingTimeSpanCommand(extra));
            extra.End.Value = new ClockTime(15, 0);
            await host.Push(new UpdateHearingTimeSpanCommand(extra));

            var saved = host.Read(db => db.Hearings.Include(h => h.HearingTimeSpans).Single(h => h.Id == hearing.Id.Value));
            Assert.Equal("Macon", saved.City);
            // Ordering by Id expects the first span before the extra span added later, with ends
            // of 11 and 15.
            Assert.Equal(new ClockTime?[] { new ClockTime(11, 0), new ClockTime(15, 0) }, saved.HearingTimeSpans.OrderBy(s => s.Id).Select(s => s.End));

            await host.Push(new RemoveHearingTimeSpanCommand(extra.Id.Value));
            // Removing the extra span leaves only the first.
            Assert.Equal(new[] { span.Id.Value }, host.Read(db => db.HearingTimeSpans.Select(s => s.Id).ToList()));
            await host.Push(new RemoveHearingCommand(hearing.Id.Value));
            // Removing the hearing by its Id leaves no hearings in the database.
            Assert.False(host.Read(db => db.Hearings.Any()));
        }

        [Fact]
        public async Task LocalOptionsAreWrittenWithoutASessionButDatabaseCommandsAreNot()
        {
            using var host = new RepositoryHost();
            // With the roaming session disconnected, backup and display options still write to
            // local storage, but adding a city must throw InvalidOperationException.
            host.Builder.DisconnectRoamingSession();
            await host.Push(new UpdateBackupRestoreOptionsCommand(new BackupRestore(true, "/backups", false)));
            await host.Push(new UpdateTimeAttendanceDisplayOptionsCommand(new LocalTimeAttendance(true)));
            await Assert.ThrowsAsync<InvalidOperationException>(() => host.Push(new AddCityCommand("Atlanta")));

            using var local = host.Builder.GetLocalOnlyInstance();
            var backup = local.LocalContext.BackupRestore.Read();
            // The three BackupRestore arguments map in order to auto save, auto save path and the
            // restore prompt, read back through a local-only instance.
            Assert.Equal((true, "/backups", false), (backup.EnableAutoSave.Value, backup.AutoSavePath.Value, backup.EnableAutoRestorePrompt.Value));
            Assert.True(local.LocalContext.TimeAttendance.Read().ExpandEvents.Value);
        }
    }
}
