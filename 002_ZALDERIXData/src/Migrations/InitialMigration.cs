using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
namespace ZALDERIX.Data.Migrations
{
    [DbContext(typeof(Context))]
    [Migration("20171202220638_InitialMigration")]
    public partial class InitialMigration : Migration
    {
        private void UpTriggers(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(Properties.Resources._20171202220638_InitialMigration, suppressTransaction: false);
        }
    }
}
