using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using ZALDERIX.Data;

namespace ZALDERIX.Data.Migrations
{
    [DbContext(typeof(Context))]
    [Migration("20171202220638_InitialMigration")]
    public partial class InitialMigration : Migration
    {
        public InitialMigration()
        {
        }
    }
}
