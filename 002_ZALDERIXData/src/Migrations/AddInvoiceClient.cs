/*
 * Adds the flattened InvoiceClient columns to the Invoices table and, on rollback, removes them
 * again. The companion model maps the owned InvoiceClient into the Invoices table itself, so each
 * of its properties becomes a column named with the "InvoiceClient_" prefix. Up only appends ten
 * nullable TEXT columns. Down cannot express a column removal directly, so it rebuilds the table:
 * create a copy without those columns, copy every row across, drop the old table, then rename the
 * copy into place. The "Sqlite:Autoincrement" annotation and the INTEGER/TEXT column types show
 * that SQLite is the target.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ZALDERIX.Data.Migrations
{
    public partial class AddInvoiceClient : Migration
    {
        /// <summary>
        /// All ten columns are nullable and Up has no data-copy SQL, so every existing invoice row
        /// reads as NULL here until the application writes an InvoiceClient. Whether a NULL-only
        /// owned entity loads as null or as an empty object is decided by EF, not by this
        /// migration.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column name is the owner's navigation name, an underscore, then the property
            // name. Address1 on InvoiceClient therefore becomes InvoiceClient_Address1. Renaming
            // the property in the model without a matching migration would leave EF querying a
            // column that does not exist.
            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_Address1",
                table: "Invoices",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_Address2",
                table: "Invoices",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_City",
                table: "Invoices",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_Email",
                table: "Invoices",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_Fax",
                table: "Invoices",
                type: "TEXT",
                nullable: true);

            // FirmName and Name are stored as plain text on the invoice row. Nothing in this
            // migration links them to the Firms or Clients tables, so they are unaffected by later
            // edits to those rows.
            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_FirmName",
                table: "Invoices",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_Name",
                table: "Invoices",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_Phone",
                table: "Invoices",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_State",
                table: "Invoices",
                type: "TEXT",
                nullable: true);

            // This is the tenth and last added column. The set matches the eleven properties
            // declared for InvoiceClient in the target model, minus InvoiceId, which is the
            // invoice's own Id rather than a new column.
            migrationBuilder.AddColumn<string>(
                name: "InvoiceClient_Zip",
                table: "Invoices",
                type: "TEXT",
                nullable: true);
        }

        /// <summary>
        /// Rolling back discards whatever the application stored in the ten InvoiceClient_ columns.
        /// Only the columns listed in temp_Invoices survive the rebuild.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Invoices holds every invoice subtype in one table, told apart by Discriminator. For
            // that reason the subtype-only columns (the AO44, CJA24 and PagePriceInvoice fields)
            // are all nullable: a row of one subtype leaves the others' columns empty. Columns
            // shared by the base Invoice keep their NOT NULL settings. Decimal and date values use
            // TEXT storage, matching how the existing table stores them.
            migrationBuilder.CreateTable(
                name: "temp_Invoices",
                columns: table => new
                {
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
                    TaxRate = table.Column<decimal>(type: "TEXT", nullable: true),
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
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AppealCaseNo = table.Column<string>(type: "TEXT", nullable: true),
                    AppealDueDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ApplicableType = table.Column<int>(type: "INTEGER", nullable: false),
                    AttorneyDefender = table.Column<int>(type: "INTEGER", nullable: false),
                    CaseNo = table.Column<string>(type: "TEXT", nullable: true),
                    ClarionId = table.Column<int>(type: "INTEGER", nullable: true),
                    ClientId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
                    CriminalCivil = table.Column<int>(type: "INTEGER", nullable: false),
                    DCNClassification = table.Column<string>(type: "TEXT", nullable: true),
                    Defendant = table.Column<string>(type: "TEXT", nullable: true),
                    DeliveryDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Discriminator = table.Column<string>(type: "TEXT", nullable: false),
                    EntryDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Forgiven = table.Column<bool>(type: "INTEGER", nullable: false),
                    InvoiceNo = table.Column<int>(type: "INTEGER", nullable: false),
                    ModificationTimestamp = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
                    OrderDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    PaidDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Plaintiff = table.Column<string>(type: "TEXT", nullable: true),
                    TotalPaid = table.Column<decimal>(type: "TEXT", nullable: false),
                    TranscriptDescription = table.Column<string>(type: "TEXT", nullable: true),
                    LateDiscount = table.Column<decimal>(type: "TEXT", nullable: true),
                    PagePriceGroupId = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The copy keeps the constraint name PK_Invoices, so after the rename the key
                    // carries the same name as before the rollback.
                    table.PrimaryKey("PK_Invoices", x => x.Id);
                    // Dropping Invoices also drops its constraints, so the foreign key to Clients
                    // has to be declared on the copy. Restrict means a client cannot be deleted
                    // while an invoice still references it.
                    table.ForeignKey(
                        name: "FK_Invoices_Clients_ClientId",
                        column: x => x.ClientId,
                        principalTable: "Clients",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // The INSERT has no target column list, so values land by position. The SELECT list
            // must therefore follow exactly the column order declared in temp_Invoices. If a
            // column is added to one list but not the other, values shift into the wrong columns
            // or the statement fails on a count mismatch. Id is copied verbatim, so invoice ids
            // and anything keyed on them, such as PagePriceGroups.PagePriceInvoiceId, stay valid.
            migrationBuilder.Sql(
"INSERT INTO `temp_Invoices` SELECT "+
"`AdditionalTax`, `Deposit`, `DepositCheckNo`, `DepositDate`, `GovernmentPrivate`, `InRe`, `InReText`, `PaidByCheckNo`, `Refund`, `RefundCheckNo`, `RefundDate`, `TaxRate`, `ApportionedWith`, `Apportionment`, `CommercialDuplication`, `DefendantArgument`, `DefendantOpeningStatements`, `DeliveryType`, `DistrictCode`, `FirstEnd`, `FirstPrice`, `FirstStart`, `JuryInstructions`, `MagistrateCaseNo`, `MiscCharges`, `MiscDescription`, `OffensesCharged`, `OriginalEnd`, `OriginalPrice`, `OriginalStart`, `OtherCaseNo`, `PaymentCategory`, `PersonRepresented`, `ProsecutionArgument`, `ProsecutionOpeningStatements`, `ProsecutionRebuttalArguments`, `ProvidedType`, `RepresentationType`, `RepresenteeType`, `SecondEnd`, `SecondPrice`, `SecondStart`, `TranscriptUsedDescription`, `VoirDire`, `Id`, `AppealCaseNo`, `AppealDueDate`, `ApplicableType`, `AttorneyDefender`, `CaseNo`, `ClarionId`, `ClientId`, `CreationTimestamp`, `CriminalCivil`, `DCNClassification`, `Defendant`, `DeliveryDate`, `Discriminator`, `EntryDate`, `Forgiven`, `InvoiceNo`, `ModificationTimestamp`, `OrderDate`, `PaidDate`, `Plaintiff`, `TotalPaid`, `TranscriptDescription`, `LateDiscount`, `PagePriceGroupId`"+
" FROM `Invoices`;");

            // The drop comes only after the copy, so the rows already exist in temp_Invoices.
            // Reversing these two steps would empty the table.
            migrationBuilder.DropTable(
                name: "Invoices");

            // After the rename, temp_Invoices becomes Invoices again. The model and later
            // migrations then find the table under its usual name.
            migrationBuilder.RenameTable(
                name: "temp_Invoices",
                newName: "Invoices");
        }
    }
}
