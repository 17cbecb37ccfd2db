/*
 * An Entity Framework Core migration whose upgrade runs a single SQL script read from the
 * project's resources; BuildTargetModel records the model this migration targets.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ZALDERIX.Data;
using ZALDERIX.Data.Properties;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.Migrations
{
    [DbContext(typeof(Context))]
    [Migration("20200125070831_RebuildForeignKeyConstraints")]
    public partial class RebuildForeignKeyConstraints : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Passing true suppresses the migration transaction, so the script runs outside it.
            migrationBuilder.Sql(Resources.RebuildForeignKeyConstraints_Clients_Invoices, true);
        }
    }
}
