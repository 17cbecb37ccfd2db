/*
 * Gives the EF Core initial migration an explicit, empty, public parameterless constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using ZALDERIX.Data;

namespace ZALDERIX.Data.Migrations
{
    public partial class InitialMigration : Migration
    {
        /// <summary>
        /// Does nothing beyond the base Migration constructor.
        /// </summary>
        public InitialMigration()
        {
        }
    }
}
