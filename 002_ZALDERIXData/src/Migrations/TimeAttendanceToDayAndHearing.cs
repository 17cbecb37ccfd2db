/*
 * Upgrades a SQLite schema by one EF Core migration step: it adds three non-null columns to
 * TimeAttendances, creates a Hearings table whose rows each point at one TimeAttendances row, adds
 * two indexes, and then runs a SQL script taken from the project's resources. The script comes
 * last, so it runs against a schema where the new columns, table and indexes already exist.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables.Attendance;

namespace ZALDERIX.Data.Migrations
{
	public partial class TimeAttendanceToDayAndHearing : Migration
	{
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// Because the column is non-null, every existing row is filled with the default 0m,
			// stored as TEXT.
			migrationBuilder.AddColumn<decimal>(
				name: "HoursClosed",
				table: "TimeAttendances",
				type: "TEXT",
				nullable: false,
				defaultValue: 0m);

			// Booleans are stored as SQLite INTEGER, and existing rows get false here and for
			// IsHoliday below.
			migrationBuilder.AddColumn<bool>(
				name: "IsAttendanceDay",
				table: "TimeAttendances",
				type: "INTEGER",
				nullable: false,
				defaultValue: false);

			migrationBuilder.AddColumn<bool>(
				name: "IsHoliday",
				table: "TimeAttendances",
				type: "INTEGER",
				nullable: false,
				defaultValue: false);

			// TimeSpan and DateTimeOffset values are stored as TEXT and counts as INTEGER, while
			// Id is filled by SQLite autoincrement.
			migrationBuilder.CreateTable(
				name: "Hearings",
				columns: table => new
				{
					Id = table.Column<int>(type: "INTEGER", nullable: false)
						.Annotation("Sqlite:Autoincrement", true),
					AttorneysJson = table.Column<string>(type: "TEXT", nullable: true),
					CaseNumber = table.Column<string>(type: "TEXT", nullable: true),
					CaseCaption = table.Column<string>(type: "TEXT", nullable: true),
					City = table.Column<string>(type: "TEXT", nullable: true),
					CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
					DayId = table.Column<int>(type: "INTEGER", nullable: false),
					End = table.Column<TimeSpan>(type: "TEXT", nullable: false),
					HearingType = table.Column<string>(type: "TEXT", nullable: true),
					HoursForBreaks = table.Column<decimal>(type: "TEXT", nullable: false),
					JudgeCapacity = table.Column<int>(type: "INTEGER", nullable: false),
					JudgeInitials = table.Column<string>(type: "TEXT", nullable: true),
					JudgeType = table.Column<int>(type: "INTEGER", nullable: false),
					ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
					Notes = table.Column<string>(type: "TEXT", nullable: true),
					OrdinaryPages = table.Column<int>(type: "INTEGER", nullable: false),
					OtherJudgeDescription = table.Column<string>(type: "TEXT", nullable: true),
					RealtimePages = table.Column<int>(type: "INTEGER", nullable: false),
					Start = table.Column<TimeSpan>(type: "TEXT", nullable: false)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_Hearings", x => x.Id);
					// With cascade delete, removing a TimeAttendances row also removes every
					// hearing whose DayId refers to it.
					table.ForeignKey(
						name: "FK_Hearings_TimeAttendances_DayId",
						column: x => x.DayId,
						principalTable: "TimeAttendances",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});

			migrationBuilder.CreateIndex(
				name: "IX_TimeAttendances_EntryDateTime",
				table: "TimeAttendances",
				column: "EntryDateTime");

			// Indexing the foreign key lets a day's hearings, and the rows hit by a cascade
			// delete, be found without scanning all of Hearings.
			migrationBuilder.CreateIndex(
				name: "IX_Hearings_DayId",
				table: "Hearings",
				column: "DayId");

			// The script text is compiled into the assembly's resources and queued after every
			// schema step above, so its statements can refer to the new columns and table.
			var sql = ZALDERIX.Data.Properties.Resources.TimeAttendance_To_DayAndHearing;
			migrationBuilder.Sql(sql);
		}
	}
}
