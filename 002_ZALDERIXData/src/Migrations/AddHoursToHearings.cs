/*
 * Adds a required decimal Hours column to the SQLite Hearings table, then fills it for existing
 * rows from each hearing's Start and End times.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using ZALDERIX.Data;

namespace ZALDERIX.Data.Migrations
{
    [DbContext(typeof(Context))]
    [Migration("20180930082151_Add-Hours-To-Hearings")]
    public partial class AddHoursToHearings : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<decimal>(
                name: "Hours",
                table: "Hearings",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            // strftime('%s') turns each time into seconds, and 3600.0 keeps the division
            // fractional, so 09:00 to 10:30 gives 5400 / 3600.0 = 1.5.
            migrationBuilder.Sql("UPDATE `Hearings` SET `Hours` = (strftime('%s', `End`) - strftime('%s', `Start`)) / 3600.0;");
        }
    }
}
