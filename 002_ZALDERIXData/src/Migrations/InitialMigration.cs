/*
 * Builds the starting SQLite schema for the EF Core model bound to Context. Up creates thirteen
 * tables, then their indexes, then runs one block of SQL text read from the project resources.
 * Tables without foreign keys come first. Clients, Expenses, Invoices and PagePriceGroups follow,
 * each created after the table it references. Every table has an autoincrement Id primary key and
 * two timestamp columns that default to CURRENT_TIMESTAMP, and all but ImportHistory and
 * PagePriceGroups also carry a nullable ClarionId. The resource SQL runs last, so it can refer to
 * any table, column or index made above.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
namespace ZALDERIX.Data.Migrations
{
    [DbContext(typeof(Context))]
    [Migration("20171202220638_InitialMigration")]
    public partial class InitialMigration : Migration
    {
        /// <summary>
        /// EF Core calls Up when it applies this migration to a database whose migrations history
        /// table does not yet hold this migration's id. The id in the Migration attribute is
        /// compared as text to set its place among other migrations. Each call below only queues an
        /// operation on migrationBuilder, and the operations run in the order queued. So each step
        /// can rely on those before it: tables first, then indexes that name their columns, then
        /// the resource SQL.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The Sqlite:Autoincrement annotation makes Id an INTEGER PRIMARY KEY AUTOINCREMENT,
            // so SQLite never hands out an id again: with rows 1 to 10 present, deleting row 10
            // and inserting gives 11, not 10. The CURRENT_TIMESTAMP defaults give UTC text and
            // fill a column only when an INSERT leaves it out. Nothing in these column definitions
            // changes ModificationTimestamp when a row is later updated.
            migrationBuilder.CreateTable(
                name: "Cities",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CityName = table.Column<string>(type: "TEXT", nullable: true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP")
                },
                constraints: table =>
                {
                    // Id alone is the key; CityName, though nullable, gets a unique index further
                    // down once all tables exist.
                    table.PrimaryKey("PK_Cities", x => x.Id);
                });

            // The decimal columns here (Amount, Cost, Rate, PreviousDepreciation) use TEXT
            // storage, as EF Core does for decimal on SQLite, which keeps the exact digits and
            // converts them back on read. Raw SQL that orders or compares these columns works on
            // the text form, where '9.5' sorts after '10.0'. The DateTime columns AcquiredDate and
            // EntryDate are likewise stored as text.
            migrationBuilder.CreateTable(
                name: "DepreciationItems",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AcquiredDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Amount = table.Column<decimal>(type: "TEXT", nullable: false),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    Cost = table.Column<decimal>(type: "TEXT", nullable: false),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    DepreciationYear = table.Column<int>(type: "INTEGER", nullable: false),
                    EntryDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Method = table.Column<string>(type: "TEXT", nullable: true),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    PreviousDepreciation = table.Column<decimal>(type: "TEXT", nullable: false),
                    PropertyDescription = table.Column<string>(type: "TEXT", nullable: true),
                    Rate = table.Column<decimal>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // No index besides the primary key is created for DepreciationItems below, so
                    // at the database level only lookups by Id are indexed.
                    table.PrimaryKey("PK_DepreciationItems", x => x.Id);
                });

            // Every descriptive column of a firm is nullable, including Name. Name still gets a
            // unique index below, and Firms is the principal table that Clients.FirmId points at.
            migrationBuilder.CreateTable(
                name: "Firms",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Address1 = table.Column<string>(type: "TEXT", nullable: true),
                    Address2 = table.Column<string>(type: "TEXT", nullable: true),
                    City = table.Column<string>(type: "TEXT", nullable: true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    Email = table.Column<string>(type: "TEXT", nullable: true),
                    Fax = table.Column<string>(type: "TEXT", nullable: true),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Phone = table.Column<string>(type: "TEXT", nullable: true),
                    State = table.Column<string>(type: "TEXT", nullable: true),
                    Zip = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Firms must exist before Clients is created, because FK_Clients_Firms_FirmId
                    // names this Id as its principal column.
                    table.PrimaryKey("PK_Firms", x => x.Id);
                });

            // Hearing is the only descriptive column and is made unique below. TimeAttendances
            // stores its own Hearing text rather than a key into this table.
            migrationBuilder.CreateTable(
                name: "HearingTypes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    Hearing = table.Column<string>(type: "TEXT", nullable: true),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP")
                },
                constraints: table =>
                {
                    // Id is the key of HearingTypes; no foreign key anywhere in this migration
                    // points at it.
                    table.PrimaryKey("PK_HearingTypes", x => x.Id);
                });

            // Unlike most tables, ImportHistory has no ClarionId column. Successful is a bool
            // stored as INTEGER, 0 for false and 1 for true, and it is required, so every row must
            // state an outcome. ImportDate is a required DateTimeOffset kept as text that includes
            // its UTC offset. ExceptionMessage, ImportPath and SoftwareVersion may be null.
            migrationBuilder.CreateTable(
                name: "ImportHistory",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    ExceptionMessage = table.Column<string>(type: "TEXT", nullable: true),
                    ImportDate = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
                    ImportPath = table.Column<string>(type: "TEXT", nullable: true),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    SoftwareVersion = table.Column<string>(type: "TEXT", nullable: true),
                    Successful = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // ImportHistory rows are indexed only by this key; no other index below covers
                    // this table.
                    table.PrimaryKey("PK_ImportHistory", x => x.Id);
                });

            // Judges holds a full name and initials, both nullable. Initials gets a unique index
            // below. TimeAttendances keeps its own Judge text, with no foreign key to this table.
            migrationBuilder.CreateTable(
                name: "Judges",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    FullName = table.Column<string>(type: "TEXT", nullable: true),
                    Initials = table.Column<string>(type: "TEXT", nullable: true),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP")
                },
                constraints: table =>
                {
                    // Id is the only key of Judges; nothing in this migration references it.
                    table.PrimaryKey("PK_Judges", x => x.Id);
                });

            // ExpenseCategory is the one required column besides the key and timestamps; every
            // contact and address field is nullable. Payees is the principal for Expenses.PayeeId,
            // and that link cascades deletes.
            migrationBuilder.CreateTable(
                name: "Payees",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AccountNo = table.Column<string>(type: "TEXT", nullable: true),
                    Address1 = table.Column<string>(type: "TEXT", nullable: true),
                    Address2 = table.Column<string>(type: "TEXT", nullable: true),
                    City = table.Column<string>(type: "TEXT", nullable: true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    ContactPerson = table.Column<string>(type: "TEXT", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    Email = table.Column<string>(type: "TEXT", nullable: true),
                    ExpenseCategory = table.Column<int>(type: "INTEGER", nullable: false),
                    Fax = table.Column<string>(type: "TEXT", nullable: true),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Phone = table.Column<string>(type: "TEXT", nullable: true),
                    State = table.Column<string>(type: "TEXT", nullable: true),
                    TollFree = table.Column<string>(type: "TEXT", nullable: true),
                    Website = table.Column<string>(type: "TEXT", nullable: true),
                    Zip = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Payees must exist before Expenses, whose foreign key
                    // FK_Expenses_Payees_PayeeId targets this Id.
                    table.PrimaryKey("PK_Payees", x => x.Id);
                });

            // All hour, mile and count figures are required: the decimals are stored as TEXT and
            // the page counts and LeaveType as INTEGER. EF Core writes 0 for any of them the
            // entity leaves unset. Judge, Hearing and Place are free text with no foreign key, so
            // the stored values are not checked against the Judges or HearingTypes tables.
            // UsesTime is a required bool stored as 0 or 1.
            migrationBuilder.CreateTable(
                name: "TimeAttendances",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Caption = table.Column<string>(type: "TEXT", nullable: true),
                    CaseNo = table.Column<string>(type: "TEXT", nullable: true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    EntryDateTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Hearing = table.Column<string>(type: "TEXT", nullable: true),
                    HoursAdminA = table.Column<decimal>(type: "TEXT", nullable: false),
                    HoursAdminB = table.Column<decimal>(type: "TEXT", nullable: false),
                    HoursNonSalary = table.Column<decimal>(type: "TEXT", nullable: false),
                    HoursSalary = table.Column<decimal>(type: "TEXT", nullable: false),
                    HoursTravel = table.Column<decimal>(type: "TEXT", nullable: false),
                    Judge = table.Column<string>(type: "TEXT", nullable: true),
                    JudgesOfficial = table.Column<decimal>(type: "TEXT", nullable: false),
                    JudgesSubstitute = table.Column<decimal>(type: "TEXT", nullable: false),
                    LeaveHours = table.Column<decimal>(type: "TEXT", nullable: false),
                    LeaveSpecify = table.Column<string>(type: "TEXT", nullable: true),
                    LeaveType = table.Column<int>(type: "INTEGER", nullable: false),
                    MagistratesOfficial = table.Column<decimal>(type: "TEXT", nullable: false),
                    MagistratesSubstitute = table.Column<decimal>(type: "TEXT", nullable: false),
                    MilesTravel = table.Column<decimal>(type: "TEXT", nullable: false),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    Notes = table.Column<string>(type: "TEXT", nullable: true),
                    OrdinaryPages = table.Column<int>(type: "INTEGER", nullable: false),
                    OthersOfficial = table.Column<decimal>(type: "TEXT", nullable: false),
                    OthersSpecify = table.Column<string>(type: "TEXT", nullable: true),
                    OthersSubstitute = table.Column<decimal>(type: "TEXT", nullable: false),
                    Place = table.Column<string>(type: "TEXT", nullable: true),
                    RealtimePages = table.Column<int>(type: "INTEGER", nullable: false),
                    UsesTime = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // TimeAttendances rows are indexed only by Id; no secondary index is created
                    // for them below.
                    table.PrimaryKey("PK_TimeAttendances", x => x.Id);
                });

            // The rate columns form a grid of four groups (GovernmentCivil, GovernmentCriminal,
            // PrivateCivil, PrivateCriminal). Each group has seven rate kinds (Daily, Day14, Day3,
            // Expedited, Hourly, Ordinary, Realtime), and each kind has three copies (Original,
            // Copy1, Copy2). That is 4 × 7 × 3 = 84 decimal columns, all required and stored as
            // TEXT, so each row carries a complete grid. BeginningDate is unique, as set below.
            migrationBuilder.CreateTable(
                name: "TranscriptRates",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BeginningDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    GovernmentCivil_DailyRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_DailyRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_DailyRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_Day14Rate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_Day14Rate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_Day14Rate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_Day3Rate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_Day3Rate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_Day3Rate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_ExpeditedRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_ExpeditedRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_ExpeditedRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_HourlyRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_HourlyRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_HourlyRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_OrdinaryRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_OrdinaryRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_OrdinaryRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_RealtimeRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_RealtimeRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCivil_RealtimeRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_DailyRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_DailyRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_DailyRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_Day14Rate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_Day14Rate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_Day14Rate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_Day3Rate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_Day3Rate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_Day3Rate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_ExpeditedRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_ExpeditedRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_ExpeditedRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_HourlyRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_HourlyRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_HourlyRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_OrdinaryRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_OrdinaryRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_OrdinaryRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_RealtimeRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_RealtimeRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    GovernmentCriminal_RealtimeRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_DailyRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_DailyRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_DailyRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_Day14Rate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_Day14Rate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_Day14Rate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_Day3Rate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_Day3Rate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_Day3Rate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_ExpeditedRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_ExpeditedRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_ExpeditedRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_HourlyRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_HourlyRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_HourlyRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_OrdinaryRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_OrdinaryRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_OrdinaryRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_RealtimeRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_RealtimeRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCivil_RealtimeRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_DailyRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_DailyRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_DailyRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_Day14Rate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_Day14Rate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_Day14Rate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_Day3Rate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_Day3Rate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_Day3Rate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_ExpeditedRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_ExpeditedRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_ExpeditedRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_HourlyRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_HourlyRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_HourlyRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_OrdinaryRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_OrdinaryRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_OrdinaryRate_Original = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_RealtimeRate_Copy1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_RealtimeRate_Copy2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    PrivateCriminal_RealtimeRate_Original = table.Column<decimal>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the key, but rows are told apart in practice by the unique
                    // BeginningDate index created after all tables.
                    table.PrimaryKey("PK_TranscriptRates", x => x.Id);
                });

            // FirmId is nullable, so a client may belong to no firm. FirstName and LastName are
            // the only required text columns here, and an insert that leaves either null is
            // rejected. The assistant and private contact fields are all optional.
            migrationBuilder.CreateTable(
                name: "Clients",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    FirmId = table.Column<int>(type: "INTEGER", nullable: true),
                    AsstEmail = table.Column<string>(type: "TEXT", nullable: true),
                    AsstName = table.Column<string>(type: "TEXT", nullable: true),
                    AsstPhone = table.Column<string>(type: "TEXT", nullable: true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    FirstName = table.Column<string>(type: "TEXT", nullable: false),
                    LastName = table.Column<string>(type: "TEXT", nullable: false),
                    MiddleInitial = table.Column<string>(type: "TEXT", nullable: true),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    PrivateEmail = table.Column<string>(type: "TEXT", nullable: true),
                    PrivateFax = table.Column<string>(type: "TEXT", nullable: true),
                    PrivatePhone = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key comes first; the foreign key that follows refers to the
                    // Firms table created earlier in Up.
                    table.PrimaryKey("PK_Clients", x => x.Id);
                    // No onDelete is given, so the ReferentialAction.NoAction default applies.
                    // When SQLite enforces foreign keys, deleting a firm that any client still
                    // references fails instead of removing or clearing those clients. A null
                    // FirmId is never checked against Firms.
                    table.ForeignKey(
                        name: "FK_Clients_Firms_FirmId",
                        column: x => x.FirmId,
                        principalTable: "Firms",
                        principalColumn: "Id");
                });

            // PayeeId is required, so each expense must point at an existing payee. Amount is a
            // required decimal stored as TEXT. ExpenseType is a required integer, and ExpenseDate
            // is stored as text.
            migrationBuilder.CreateTable(
                name: "Expenses",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PayeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    Amount = table.Column<decimal>(type: "TEXT", nullable: false),
                    CheckNumber = table.Column<string>(type: "TEXT", nullable: true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    ExpenseDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ExpenseType = table.Column<int>(type: "INTEGER", nullable: false),
                    InvoiceNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Itemize = table.Column<string>(type: "TEXT", nullable: true),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP")
                },
                constraints: table =>
                {
                    // Id keys each expense; the cascade foreign key that follows ties its lifetime
                    // to the payee row.
                    table.PrimaryKey("PK_Expenses", x => x.Id);
                    // With Cascade, deleting a payee also deletes its expenses inside the
                    // database. Removing payee 5 that has three expenses leaves none of those
                    // three behind. The IX_Expenses_PayeeId index below lets SQLite find those
                    // rows without scanning the table.
                    table.ForeignKey(
                        name: "FK_Expenses_Payees_PayeeId",
                        column: x => x.PayeeId,
                        principalTable: "Payees",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Discriminator is the required column EF Core uses to record which entity type of an
            // inheritance hierarchy a row holds, so several invoice types share this one table.
            // After TranscriptDescription the column names restart alphabetical order three times,
            // and every column in those later runs is nullable, so a row stores NULL where its
            // type has no such column. PagePriceGroupId is a plain nullable integer; the link the
            // database enforces runs the other way, from PagePriceGroups.PagePriceInvoiceId.
            migrationBuilder.CreateTable(
                name: "Invoices",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClientId = table.Column<int>(type: "INTEGER", nullable: true),
                    AppealCaseNo = table.Column<string>(type: "TEXT", nullable: true),
                    AppealDueDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ApplicableType = table.Column<int>(type: "INTEGER", nullable: false),
                    AttorneyDefender = table.Column<int>(type: "INTEGER", nullable: false),
                    CaseNo = table.Column<string>(type: "TEXT", nullable: true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    CriminalCivil = table.Column<int>(type: "INTEGER", nullable: false),
                    DCNClassification = table.Column<string>(type: "TEXT", nullable: true),
                    Defendant = table.Column<string>(type: "TEXT", nullable: true),
                    DeliveryDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Discriminator = table.Column<string>(type: "TEXT", nullable: false),
                    EntryDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Forgiven = table.Column<bool>(type: "INTEGER", nullable: false),
                    InvoiceNo = table.Column<int>(type: "INTEGER", nullable: false),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    OrderDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    PaidDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Plaintiff = table.Column<string>(type: "TEXT", nullable: true),
                    TotalPaid = table.Column<decimal>(type: "TEXT", nullable: false),
                    TranscriptDescription = table.Column<string>(type: "TEXT", nullable: true),
                    ApportionedWith = table.Column<string>(type: "TEXT", nullable: true),
                    Apportionment = table.Column<decimal>(type: "TEXT", nullable: true),
                    CommercialDuplication = table.Column<bool>(type: "INTEGER", nullable: true),
                    DefendantArgument = table.Column<bool>(type: "INTEGER", nullable: true),
                    DefendantOpeningStatements = table.Column<bool>(type: "INTEGER", nullable: true),
                    DeliveryType = table.Column<int>(type: "INTEGER", nullable: true),
                    DistrictCode = table.Column<string>(type: "TEXT", nullable: true),
                    FirstEnd = table.Column<int>(type: "INTEGER", nullable: true),
                    FirstPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    FirstStart = table.Column<int>(type: "INTEGER", nullable: true),
                    JuryInstructions = table.Column<bool>(type: "INTEGER", nullable: true),
                    MagistrateCaseNo = table.Column<string>(type: "TEXT", nullable: true),
                    MiscCharges = table.Column<decimal>(type: "TEXT", nullable: true),
                    MiscDescription = table.Column<string>(type: "TEXT", nullable: true),
                    OffensesCharged = table.Column<string>(type: "TEXT", nullable: true),
                    OriginalEnd = table.Column<int>(type: "INTEGER", nullable: true),
                    OriginalPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    OriginalStart = table.Column<int>(type: "INTEGER", nullable: true),
                    OtherCaseNo = table.Column<string>(type: "TEXT", nullable: true),
                    PaymentCategory = table.Column<int>(type: "INTEGER", nullable: true),
                    PersonRepresented = table.Column<string>(type: "TEXT", nullable: true),
                    ProsecutionArgument = table.Column<bool>(type: "INTEGER", nullable: true),
                    ProsecutionOpeningStatements = table.Column<bool>(type: "INTEGER", nullable: true),
                    ProsecutionRebuttalArguments = table.Column<bool>(type: "INTEGER", nullable: true),
                    ProvidedType = table.Column<int>(type: "INTEGER", nullable: true),
                    RepresentationType = table.Column<int>(type: "INTEGER", nullable: true),
                    RepresenteeType = table.Column<int>(type: "INTEGER", nullable: true),
                    SecondEnd = table.Column<int>(type: "INTEGER", nullable: true),
                    SecondPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    SecondStart = table.Column<int>(type: "INTEGER", nullable: true),
                    TranscriptUsedDescription = table.Column<string>(type: "TEXT", nullable: true),
                    VoirDire = table.Column<bool>(type: "INTEGER", nullable: true),
                    LateDiscount = table.Column<decimal>(type: "TEXT", nullable: true),
                    PagePriceGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    AdditionalTax = table.Column<decimal>(type: "TEXT", nullable: true),
                    Deposit = table.Column<decimal>(type: "TEXT", nullable: true),
                    DepositCheckNo = table.Column<string>(type: "TEXT", nullable: true),
                    DepositDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    GovernmentPrivate = table.Column<int>(type: "INTEGER", nullable: true),
                    InRe = table.Column<bool>(type: "INTEGER", nullable: true),
                    InReText = table.Column<string>(type: "TEXT", nullable: true),
                    PaidByCheckNo = table.Column<string>(type: "TEXT", nullable: true),
                    Refund = table.Column<decimal>(type: "TEXT", nullable: true),
                    RefundCheckNo = table.Column<string>(type: "TEXT", nullable: true),
                    RefundDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    TaxRate = table.Column<decimal>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Invoices must exist before PagePriceGroups is created, since its cascade
                    // foreign key names this Id.
                    table.PrimaryKey("PK_Invoices", x => x.Id);
                    // Again no onDelete is set, so NoAction applies: deleting a client that still
                    // has invoices fails while foreign keys are enforced. Invoices with a null
                    // ClientId are not tied to any client.
                    table.ForeignKey(
                        name: "FK_Invoices_Clients_ClientId",
                        column: x => x.ClientId,
                        principalTable: "Clients",
                        principalColumn: "Id");
                });

            // Apart from the key, the timestamps, MiscCharge and PagePriceInvoiceId, the columns
            // form a grid of seven rate kinds × three copies (Original, First, Second) × pages and
            // price. That is 7 × 3 × 2 = 42 columns, all nullable, so a group fills only the kinds
            // it uses. PagePriceInvoiceId is required and made unique below, so each group belongs
            // to exactly one invoice and no invoice has two.
            migrationBuilder.CreateTable(
                name: "PagePriceGroups",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PagePriceInvoiceId = table.Column<int>(type: "INTEGER", nullable: false),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    MiscCharge = table.Column<decimal>(type: "TEXT", nullable: false),
                    MiscDescription = table.Column<string>(type: "TEXT", nullable: true),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false, defaultValueSql: "CURRENT_TIMESTAMP"),
                    Daily_FirstPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Daily_FirstPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Daily_OriginalPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Daily_OriginalPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Daily_SecondPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Daily_SecondPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Day14_FirstPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Day14_FirstPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Day14_OriginalPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Day14_OriginalPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Day14_SecondPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Day14_SecondPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Day3_FirstPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Day3_FirstPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Day3_OriginalPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Day3_OriginalPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Day3_SecondPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Day3_SecondPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Expedited_FirstPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Expedited_FirstPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Expedited_OriginalPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Expedited_OriginalPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Expedited_SecondPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Expedited_SecondPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Hourly_FirstPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Hourly_FirstPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Hourly_OriginalPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Hourly_OriginalPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Hourly_SecondPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Hourly_SecondPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Ordinary_FirstPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Ordinary_FirstPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Ordinary_OriginalPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Ordinary_OriginalPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Ordinary_SecondPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Ordinary_SecondPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Realtime_FirstPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Realtime_FirstPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Realtime_OriginalPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Realtime_OriginalPrice = table.Column<decimal>(type: "TEXT", nullable: true),
                    Realtime_SecondPages = table.Column<int>(type: "INTEGER", nullable: true),
                    Realtime_SecondPrice = table.Column<decimal>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is declared before the foreign key to Invoices, which was
                    // created just above.
                    table.PrimaryKey("PK_PagePriceGroups", x => x.Id);
                    // Cascade makes the database delete an invoice's price group together with the
                    // invoice. Deleting invoice 42 also deletes the single PagePriceGroups row
                    // whose PagePriceInvoiceId is 42.
                    table.ForeignKey(
                        name: "FK_PagePriceGroups_Invoices_PagePriceInvoiceId",
                        column: x => x.PagePriceInvoiceId,
                        principalTable: "Invoices",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // CityName is unique but nullable. SQLite lets a unique index hold any number of
            // NULLs, so many cities may lack a name while two equal names are refused. Comparison
            // uses the default BINARY collation, so 'Abc' and 'abc' count as different names.
            migrationBuilder.CreateIndex(
                name: "IX_Cities_CityName",
                table: "Cities",
                column: "CityName",
                unique: true);

            // This non-unique index speeds lookups of a firm's clients. It also speeds the
            // NoAction check SQLite runs when a firm row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_Clients_FirmId",
                table: "Clients",
                column: "FirmId");

            // Indexing PayeeId lets the cascade from Payees find a payee's expenses directly
            // instead of scanning every expense.
            migrationBuilder.CreateIndex(
                name: "IX_Expenses_PayeeId",
                table: "Expenses",
                column: "PayeeId");

            // Firm names must be distinct when present. Because Name is nullable, any number of
            // firms may have no name, and case differences make names distinct.
            migrationBuilder.CreateIndex(
                name: "IX_Firms_Name",
                table: "Firms",
                column: "Name",
                unique: true);

            // Hearing values must be distinct among non-null rows. Since TimeAttendances.Hearing
            // is free text, this uniqueness does not limit what those rows store.
            migrationBuilder.CreateIndex(
                name: "IX_HearingTypes_Hearing",
                table: "HearingTypes",
                column: "Hearing",
                unique: true);

            // Supports finding a client's invoices and the NoAction check when a client is
            // deleted. It is non-unique, because one client can have many invoices.
            migrationBuilder.CreateIndex(
                name: "IX_Invoices_ClientId",
                table: "Invoices",
                column: "ClientId");

            // InvoiceNo is required and unique, so inserting a second invoice with InvoiceNo 1001
            // fails with a constraint error. EF Core reports that failure from SaveChanges.
            migrationBuilder.CreateIndex(
                name: "IX_Invoices_InvoiceNo",
                table: "Invoices",
                column: "InvoiceNo",
                unique: true);

            // Initials must be unique among judges that have them, while any number of rows may
            // leave Initials null.
            migrationBuilder.CreateIndex(
                name: "IX_Judges_Initials",
                table: "Judges",
                column: "Initials",
                unique: true);

            // Making PagePriceInvoiceId unique turns the Invoices to PagePriceGroups link into
            // one-to-one. A second group for the same invoice is rejected.
            migrationBuilder.CreateIndex(
                name: "IX_PagePriceGroups_PagePriceInvoiceId",
                table: "PagePriceGroups",
                column: "PagePriceInvoiceId",
                unique: true);

            // BeginningDate is required and unique, allowing only one rate row per stored value.
            // The column is text, so uniqueness compares the stored strings: two values on the
            // same day that differ in time of day count as distinct.
            migrationBuilder.CreateIndex(
                name: "IX_TranscriptRates_BeginningDate",
                table: "TranscriptRates",
                column: "BeginningDate",
                unique: true);

            // Called only after every table and index exists, so the SQL it runs may reference any
            // of them.
            UpTriggers(migrationBuilder);
        }

        /// <summary>
        /// Hands the SQL text kept in the resource named after this migration's id to
        /// migrationBuilder.Sql. What that SQL does is set by the resource content, not by this
        /// method.
        /// </summary>
        private void UpTriggers(MigrationBuilder migrationBuilder)
        {
            // With suppressTransaction false, this SQL runs inside the same transaction as the
            // rest of the migration. A failure here then rolls back the tables and indexes created
            // above, instead of leaving a half-built schema that the history table does not
            // record.
            migrationBuilder.Sql(Properties.Resources._20171202220638_InitialMigration, suppressTransaction: false);
        }
    }
}
