/*
 * Defines a migration whose Up step runs no schema operations when applied.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ZALDERIX.Data.Migrations
{
    public partial class Add3dayrates : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            
        }
    }
}
