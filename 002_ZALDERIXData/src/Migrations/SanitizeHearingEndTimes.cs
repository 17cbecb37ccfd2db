/*
 * Database migration that sets each hearing's End time to midnight wherever its Start time is
 * midnight.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ZALDERIX.Data.Migrations
{
    public partial class SanitizeHearingEndTimes : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The backtick-quoted names are MySQL syntax, so this raw SQL is tied to that database
            // provider.
            migrationBuilder.Sql("UPDATE `Hearings` SET `End` = '00:00:00' WHERE `Start` = '00:00:00';");
        }
    }
}
