/*
 * Defines an Entity Framework Core migration whose schema change is a single raw SQL script read
 * from the project's resources, together with a full description of the model the database should
 * match once that script has run. Up hands the script to the migration builder and does nothing
 * else, so every table or column change lives in that resource text. BuildTargetModel describes
 * each entity's tables, keys, indexes, inheritance and relationships as strings and fluent calls,
 * and nothing in it is sent to the database. Entity shapes are declared first; the later blocks
 * name the same entities again to add their foreign keys and owned types, so a relationship refers
 * only to entities that are already declared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using ZALDERIX.Data;
using ZALDERIX.Data.Properties;

namespace ZALDERIX.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to Context, so the migrations tooling only
    /// considers it for that context. The Migration attribute supplies the identifier that EF Core
    /// sorts migrations by and writes into its history table once Up has succeeded.
    /// </summary>
    [DbContext(typeof(Context))]
    [Migration("20240623101458_AddFederalInvoiceDistrictSelection")]
    public class AddFederalInvoiceDistrictSelection : Migration
    {
        /// <summary>
        /// Applies the schema change by running SQL text stored as a project resource instead of
        /// issuing builder operations. The builder therefore has no record of which tables or
        /// columns the script touches, so the script and the model in BuildTargetModel have to be
        /// kept in agreement by hand.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The script is read from the generated Resources class at the moment Up runs. Editing
            // that resource changes what this migration does for any database that has not applied
            // it yet, while databases that already have its history row never run it again.
            var sql = Resources._20240623101458_AddFederalInvoiceDistrictSelection;
            // Passing true as the second argument suppresses the migration transaction for this
            // statement. If the script fails partway, EF Core does not roll back the statements
            // that already ran and does not write the history row, so a later attempt runs the
            // whole script again against a partly changed schema.
            migrationBuilder.Sql(sql, true);
        }

        /// <summary>
        /// Describes the complete model as it stands after this migration. Entity types are named
        /// by strings rather than CLR types, so this description stays as written even if the
        /// entity classes later change. It only feeds EF Core's model metadata.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core version that produced this model description; it is metadata and
            // does not shape any table.
            modelBuilder.HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // Day rows are keyed by the string EntryDate, so there is at most one row per distinct
            // EntryDate text. Hearings refer to a Day by that same text rather than by a number.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Attendance.Day", b =>
                {
                    b.Property<string>("EntryDate");

                    // Every entity except the two transcript rate types carries this pair of
                    // required string timestamps. CreationTimestamp is store-generated on insert,
                    // so EF Core leaves it to the database when the entity holds null.
                    // ModificationTimestamp is generated on both insert and update, so EF Core
                    // reads it back after every save.
                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    // The hour, mile and other amount properties are decimals with no declared
                    // precision, so their column type is the provider's default mapping for
                    // decimal.
                    b.Property<decimal>("HoursAdminA");

                    b.Property<decimal>("HoursAdminB");

                    b.Property<decimal>("HoursClosed");

                    b.Property<decimal>("HoursNonSalary");

                    b.Property<decimal>("HoursSalary");

                    b.Property<decimal>("HoursTravel");

                    b.Property<bool>("IsHoliday");

                    // LeaveHours, LeaveType and LeaveSpecify are independent columns. Nothing in
                    // this model ties the hours to a type or requires the text when a type is set.
                    b.Property<decimal>("LeaveHours");

                    b.Property<string>("LeaveSpecify");

                    b.Property<int>("LeaveType");

                    b.Property<decimal>("MilesTravel");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<string>("Notes");

                    b.Property<decimal>("OthersOfficial");

                    b.Property<string>("OthersSpecify");

                    b.Property<decimal>("OthersSubstitute");

                    b.HasKey("EntryDate");

                    b.ToTable("TimeAttendances");
                });

            // City, HearingType and JudgeInitials on Hearing are plain text columns. This model
            // declares no foreign key from them to the Cities, HearingTypes or Judges tables, so
            // renaming or deleting rows in those tables leaves existing hearings unchanged.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Attendance.Hearing", b =>
                {
                    // An integer key marked ValueGeneratedOnAdd is left for the database to assign
                    // on insert. After SaveChanges, EF Core writes the generated value back into
                    // the entity, and the same pattern holds for every int Id below.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CaseCaption");

                    b.Property<string>("CaseNumber");

                    b.Property<string>("City");

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    // DayEntryDate is required, so a Hearing cannot be saved without a Day. The
                    // relationship declared further down makes this column the foreign key to
                    // Day's EntryDate.
                    b.Property<string>("DayEntryDate")
                        .IsRequired();

                    b.Property<string>("HearingType");

                    b.Property<decimal>("Hours");

                    b.Property<bool>("IsSubstitute");

                    b.Property<string>("JudgeInitials");

                    b.Property<int>("JudgeType");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<string>("Notes");

                    // OrdinaryPages and RealtimePages are non-null ints that default to zero when
                    // not set.
                    b.Property<int>("OrdinaryPages");

                    b.Property<int>("RealtimePages");

                    b.HasKey("Id");

                    // Indexing the foreign key lets lookups of one day's hearings, and cascading
                    // deletes from Day, find the rows without scanning the whole table.
                    b.HasIndex("DayEntryDate");

                    b.ToTable("Hearings");
                });

            // Each HearingTimeSpan belongs to one Hearing through the required HearingId. Start
            // and End are nullable strings, so the model enforces neither their presence nor their
            // order.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Attendance.HearingTimeSpan", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<string>("End");

                    b.Property<int>("HearingId");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<string>("Start");

                    b.HasKey("Id");

                    b.HasIndex("HearingId");

                    b.ToTable("HearingTimeSpans");
                });

            // The unique index on CityName makes the database reject a second city row with the
            // same name.
            modelBuilder.Entity("ZALDERIX.Data.Tables.City", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CityName");

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.HasKey("Id");

                    b.HasIndex("CityName")
                        .IsUnique();

                    b.ToTable("Cities");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Client", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AsstEmail");

                    b.Property<string>("AsstName");

                    b.Property<string>("AsstPhone");

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    // FirmId is nullable because deleting a Firm sets it to null on that firm's
                    // clients instead of deleting them, as configured in the relationship section
                    // below.
                    b.Property<int?>("FirmId");

                    // FirstName and LastName are the only required columns besides the timestamps;
                    // every other contact field may be null.
                    b.Property<string>("FirstName")
                        .IsRequired();

                    b.Property<string>("LastName")
                        .IsRequired();

                    b.Property<string>("MiddleInitial");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<string>("PrivateEmail");

                    b.Property<string>("PrivateFax");

                    b.Property<string>("PrivatePhone");

                    b.HasKey("Id");

                    b.HasIndex("FirmId");

                    b.ToTable("Clients");
                });

            // DepreciationItem stands alone, with no foreign keys and no index besides its primary
            // key. Its AcquiredDate and EntryDate are DateTime columns, unlike Day's EntryDate,
            // which is a string.
            modelBuilder.Entity("ZALDERIX.Data.Tables.DepreciationItem", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("AcquiredDate");

                    b.Property<decimal>("Amount");

                    b.Property<decimal>("Cost");

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<int>("DepreciationYear");

                    b.Property<DateTime>("EntryDate");

                    b.Property<string>("Method");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<decimal>("PreviousDepreciation");

                    b.Property<string>("PropertyDescription");

                    b.Property<decimal>("Rate");

                    b.HasKey("Id");

                    b.ToTable("DepreciationItems");
                });

            // PayeeId is a non-nullable int, so every expense must point at an existing Payee. The
            // cascade configured below removes a payee's expenses together with the payee.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Expense", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<decimal>("Amount");

                    b.Property<string>("CheckNumber");

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("ExpenseDate");

                    b.Property<int>("ExpenseType");

                    b.Property<string>("InvoiceNumber");

                    b.Property<string>("Itemize");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<int>("PayeeId");

                    b.HasKey("Id");

                    b.HasIndex("PayeeId");

                    b.ToTable("Expenses");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Firm", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Address1");

                    b.Property<string>("Address2");

                    b.Property<string>("City");

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Email");

                    b.Property<string>("Fax");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<string>("Name");

                    b.Property<string>("Phone");

                    b.Property<string>("State");

                    b.Property<string>("Zip");

                    b.HasKey("Id");

                    // The unique index on Name makes the database reject two firms with the same
                    // name. The address, phone and email fields carry no constraints.
                    b.HasIndex("Name")
                        .IsUnique();

                    b.ToTable("Firms");
                });

            // HearingTypes keeps each Hearing text at most once through its unique index. Hearing
            // rows store their type as text rather than by this table's Id.
            modelBuilder.Entity("ZALDERIX.Data.Tables.HearingType", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Hearing");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.HasKey("Id");

                    b.HasIndex("Hearing")
                        .IsUnique();

                    b.ToTable("HearingTypes");
                });

            // Invoice is the root of a table-per-hierarchy mapping. It and its five derived types
            // all live in the single Invoices table, and the required Discriminator column names
            // each row's concrete type. For example, an LA1034Invoice is saved with Discriminator
            // "LA1034Invoice". A query for PagePriceInvoice returns rows whose discriminator is
            // PagePriceInvoice, AO44Invoice or LA1034Invoice.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.Invoice", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AppealCaseNo");

                    b.Property<DateTime?>("AppealDueDate");

                    b.Property<int>("ApplicableType");

                    b.Property<int>("AttorneyDefender");

                    b.Property<string>("CaseNo");

                    // ClientId is optional, and deleting the Client only sets it to null. The
                    // invoice's own InvoiceClient columns, configured below, keep the name and
                    // address stored on the invoice row regardless.
                    b.Property<int?>("ClientId");

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CriminalCivil");

                    b.Property<string>("DCNClassification");

                    b.Property<string>("Defendant");

                    b.Property<DateTime?>("DeliveryDate");

                    // Rows written outside EF Core must carry one of the discriminator values
                    // declared in this model. Otherwise EF Core cannot map such a row to an entity
                    // type when reading it.
                    b.Property<string>("Discriminator")
                        .IsRequired();

                    b.Property<string>("DistrictCode");

                    b.Property<DateTime>("EntryDate");

                    b.Property<bool>("Forgiven");

                    // The unique index on InvoiceNo spans the whole hierarchy because all types
                    // share one table, so two invoices of different types still cannot have the
                    // same number.
                    b.Property<int>("InvoiceNo");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<DateTime>("OrderDate");

                    b.Property<DateTime?>("PaidDate");

                    b.Property<string>("Plaintiff");

                    b.Property<decimal>("TotalPaid");

                    b.Property<string>("TranscriptDescription");

                    b.HasKey("Id");

                    b.HasIndex("ClientId");

                    b.HasIndex("InvoiceNo")
                        .IsUnique();

                    b.ToTable("Invoices");

                    // The base type has its own discriminator value "Invoice", so plain Invoice
                    // rows can exist alongside the derived types.
                    b.HasDiscriminator<string>("Discriminator").HasValue("Invoice");
                });

            // PagePriceGroup's row holds the seven owned price tiers configured further down. The
            // unique index on PagePriceInvoiceId limits each page-price invoice to at most one
            // group, which makes the relationship one-to-one.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.PagePriceGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<decimal>("MiscCharge");

                    b.Property<string>("MiscDescription");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<int>("PagePriceInvoiceId");

                    b.HasKey("Id");

                    b.HasIndex("PagePriceInvoiceId")
                        .IsUnique();

                    b.ToTable("PagePriceGroups");
                });

            // The unique index on Initials makes the database reject two judges with the same
            // initials.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Judge", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Initials");

                    b.Property<int>("JudgeKind");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.HasKey("Id");

                    b.HasIndex("Initials")
                        .IsUnique();

                    b.ToTable("Judges");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Payee", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AccountNo");

                    b.Property<string>("Address1");

                    b.Property<string>("Address2");

                    b.Property<string>("City");

                    b.Property<string>("ContactPerson");

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Email");

                    b.Property<int>("ExpenseCategory");

                    b.Property<string>("Fax");

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<string>("Name");

                    b.Property<string>("Phone");

                    b.Property<string>("State");

                    b.Property<string>("TollFree");

                    b.Property<string>("Website");

                    b.Property<string>("Zip");

                    b.HasKey("Id");

                    b.ToTable("Payees");
                });

            // RoamingConfig is a key/value table keyed by the string Key, so each key has one row.
            // Changing a setting means updating that row rather than inserting another one.
            modelBuilder.Entity("ZALDERIX.Data.Tables.RoamingConfig", b =>
                {
                    b.Property<string>("Key")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CreationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ModificationTimestamp")
                        .IsRequired()
                        .ValueGeneratedOnAddOrUpdate();

                    b.Property<string>("Value");

                    b.HasKey("Key");

                    b.ToTable("RoamingConfiguration");
                });

            // TranscriptRate and TranscriptRateGroup use string primary keys and carry no creation
            // or modification timestamps. StartDateUtc and EndDateUtc are nullable offsets, so as
            // far as the model is concerned a rate may be open-ended at either side.
            modelBuilder.Entity("ZALDERIX.Data.Tables.TranscriptRate.TranscriptRate", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTimeOffset?>("EndDateUtc");

                    b.Property<bool>("IsKnown");

                    b.Property<string>("Kind");

                    b.Property<string>("Name");

                    b.Property<DateTimeOffset?>("StartDateUtc");

                    // TranscriptRateGroupId is a nullable string, so a rate may exist without a
                    // group. When the id is set, deleting that group deletes the rate through the
                    // cascade declared at the end.
                    b.Property<string>("TranscriptRateGroupId");

                    b.Property<string>("Value");

                    b.HasKey("Id");

                    b.HasIndex("TranscriptRateGroupId");

                    b.ToTable("TranscriptRates");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.TranscriptRate.TranscriptRateGroup", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsActive");

                    b.Property<bool>("IsKnown");

                    b.Property<string>("Jurisdiction");

                    b.Property<string>("Name");

                    b.HasKey("Id");

                    b.ToTable("TranscriptRateGroups");
                });

            // CJA24Invoice's properties become further columns of the Invoices table. Rows of the
            // other invoice types leave these columns unused.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.CJA24Invoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.Invoice");

                    b.Property<string>("ApportionedWith");

                    b.Property<decimal>("Apportionment");

                    b.Property<bool>("CommercialDuplication");

                    b.Property<bool>("DefendantArgument");

                    b.Property<bool>("DefendantOpeningStatements");

                    b.Property<int>("DeliveryType");

                    b.Property<int>("FirstEnd");

                    b.Property<decimal>("FirstPrice");

                    b.Property<int>("FirstStart");

                    b.Property<bool>("JuryInstructions");

                    b.Property<string>("MagistrateCaseNo");

                    b.Property<decimal>("MiscCharges");

                    b.Property<string>("MiscDescription");

                    b.Property<string>("OffensesCharged");

                    b.Property<int>("OriginalEnd");

                    b.Property<decimal>("OriginalPrice");

                    b.Property<int>("OriginalStart");

                    b.Property<string>("OtherCaseNo");

                    b.Property<int>("PaymentCategory");

                    b.Property<string>("PersonRepresented");

                    b.Property<bool>("ProsecutionArgument");

                    b.Property<bool>("ProsecutionOpeningStatements");

                    b.Property<bool>("ProsecutionRebuttalArguments");

                    b.Property<int>("ProvidedType");

                    b.Property<int>("RepresentationType");

                    b.Property<int>("RepresenteeType");

                    b.Property<int>("SecondEnd");

                    b.Property<decimal>("SecondPrice");

                    b.Property<int>("SecondStart");

                    b.Property<string>("TranscriptUsedDescription");

                    b.Property<bool>("VoirDire");

                    b.HasDiscriminator().HasValue("CJA24Invoice");
                });

            // PagePriceInvoice adds only LateDiscount. AO44Invoice and LA1034Invoice derive from
            // it, so they inherit both that column and the one-to-one PagePriceGroup.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.PagePriceInvoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.Invoice");

                    b.Property<decimal>("LateDiscount");

                    b.HasDiscriminator().HasValue("PagePriceInvoice");
                });

            // PrivateInvoice maps most of its properties to explicit columns with a
            // PrivateInvoice_ prefix. AO44Invoice, on a different branch, declares properties with
            // the same names under default column names, so the two types keep those values in
            // separate columns of Invoices. For example, a PrivateInvoice's Deposit goes into
            // PrivateInvoice_Deposit, while an AO44Invoice's Deposit goes into Deposit.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.PrivateInvoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.Invoice");

                    b.Property<decimal>("AdditionalTax")
                        .HasColumnName("PrivateInvoice_AdditionalTax");

                    b.Property<decimal>("Deposit")
                        .HasColumnName("PrivateInvoice_Deposit");

                    b.Property<string>("DepositCheckNo")
                        .HasColumnName("PrivateInvoice_DepositCheckNo");

                    b.Property<DateTime?>("DepositDate")
                        .HasColumnName("PrivateInvoice_DepositDate");

                    // InRe and InReText are mapped to the same column names here and on
                    // AO44Invoice, so both types share these two columns. The two mappings must
                    // keep matching property types, bool and string, for the columns to be shared.
                    b.Property<bool>("InRe")
                        .HasColumnName("InRe");

                    b.Property<string>("InReText")
                        .HasColumnName("InReText");

                    b.Property<string>("PaidByCheckNo")
                        .HasColumnName("PrivateInvoice_PaidByCheckNo");

                    // The Private_ properties have no explicit column name, so their columns are
                    // named exactly like the properties.
                    b.Property<decimal>("Private_AttendanceFeeAmount");

                    b.Property<string>("Private_AttendanceFeeAmount_ItemDescription");

                    b.Property<decimal>("Private_TranscriptAmount");

                    b.Property<string>("Private_TranscriptAmount_ItemDescription");

                    b.Property<decimal>("Refund")
                        .HasColumnName("PrivateInvoice_Refund");

                    b.Property<string>("RefundCheckNo")
                        .HasColumnName("PrivateInvoice_RefundCheckNo");

                    b.Property<DateTime?>("RefundDate")
                        .HasColumnName("PrivateInvoice_RefundDate");

                    b.Property<decimal>("TaxRate")
                        .HasColumnName("PrivateInvoice_TaxRate");

                    b.HasDiscriminator().HasValue("PrivateInvoice");
                });

            // AO44Invoice derives from PagePriceInvoice, not from PrivateInvoice, so it inherits
            // LateDiscount and PagePriceGroup but none of PrivateInvoice's columns.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.AO44Invoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.PagePriceInvoice");

                    b.Property<decimal>("AdditionalTax");

                    b.Property<decimal>("Deposit");

                    b.Property<string>("DepositCheckNo");

                    b.Property<DateTime?>("DepositDate");

                    b.Property<int>("GovernmentPrivate");

                    b.Property<bool>("InRe")
                        .HasColumnName("InRe");

                    b.Property<string>("InReText")
                        .HasColumnName("InReText");

                    b.Property<string>("PaidByCheckNo");

                    b.Property<decimal>("Refund");

                    b.Property<string>("RefundCheckNo");

                    b.Property<DateTime?>("RefundDate");

                    b.Property<decimal>("TaxRate");

                    b.HasDiscriminator().HasValue("AO44Invoice");
                });

            // LA1034Invoice adds no properties. Only its discriminator value distinguishes its
            // rows from a plain PagePriceInvoice.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.LA1034Invoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.PagePriceInvoice");

                    b.HasDiscriminator().HasValue("LA1034Invoice");
                });

            // Deleting a Day cascades to its Hearings, which in turn cascade to their
            // HearingTimeSpans. For example, a Day with 2 hearings of 3 time spans each removes 1
            // + 2 + 6 = 9 rows.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Attendance.Hearing", b =>
                {
                    b.HasOne("ZALDERIX.Data.Tables.Attendance.Day", "Day")
                        .WithMany("Hearings")
                        .HasForeignKey("DayEntryDate")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Attendance.HearingTimeSpan", b =>
                {
                    b.HasOne("ZALDERIX.Data.Tables.Attendance.Hearing", "Hearing")
                        .WithMany("HearingTimeSpans")
                        .HasForeignKey("HearingId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // With SetNull, deleting a Firm keeps its clients and clears their FirmId. WithMany
            // has no argument because Firm has no collection navigation back to its clients.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Client", b =>
                {
                    b.HasOne("ZALDERIX.Data.Tables.Firm", "Firm")
                        .WithMany()
                        .HasForeignKey("FirmId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            // Unlike the Client to Firm link, Expense to Payee cascades, so deleting a Payee
            // deletes all of its expenses. Payee has no navigation back to them.
            modelBuilder.Entity("ZALDERIX.Data.Tables.Expense", b =>
                {
                    b.HasOne("ZALDERIX.Data.Tables.Payee", "Payee")
                        .WithMany()
                        .HasForeignKey("PayeeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.Invoice", b =>
                {
                    b.HasOne("ZALDERIX.Data.Tables.Client", "Client")
                        .WithMany()
                        .HasForeignKey("ClientId")
                        .OnDelete(DeleteBehavior.SetNull);

                    // InvoiceClient is an owned type stored in the Invoices table itself and keyed
                    // by InvoiceId, which equals the owning invoice's Id. It is loaded and saved
                    // with its invoice and cannot exist without one.
                    b.OwnsOne("ZALDERIX.Data.Tables.Invoice.InvoiceClient", "InvoiceClient", b1 =>
                        {
                            b1.Property<int>("InvoiceId");

                            b1.Property<string>("Address1");

                            b1.Property<string>("Address2");

                            b1.Property<string>("City");

                            b1.Property<string>("Email");

                            b1.Property<string>("Fax");

                            b1.Property<string>("FirmName");

                            b1.Property<string>("Name");

                            b1.Property<string>("Phone");

                            b1.Property<string>("State");

                            b1.Property<string>("Zip");

                            // Because the owner's key doubles as the owned type's key, each
                            // invoice row holds at most one InvoiceClient.
                            b1.HasKey("InvoiceId");

                            b1.ToTable("Invoices");

                            b1.HasOne("ZALDERIX.Data.Tables.Invoice.Invoice")
                                .WithOne("InvoiceClient")
                                .HasForeignKey("ZALDERIX.Data.Tables.Invoice.InvoiceClient", "InvoiceId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.PagePriceGroup", b =>
                {
                    // This makes PagePriceGroup the dependent in a one-to-one link with
                    // PagePriceInvoice. Deleting the invoice deletes its group, and with it all
                    // seven owned price tiers stored in the same row.
                    b.HasOne("ZALDERIX.Data.Tables.Invoice.PagePriceInvoice", "PagePriceInvoice")
                        .WithOne("PagePriceGroup")
                        .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePriceGroup", "PagePriceInvoiceId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Daily, Day14, Day3, Expedited, Hourly, Ordinary and Realtime are seven owned
                    // PagePrice instances with identical shape, all stored in the PagePriceGroups
                    // row and keyed by the group's own Id. No column names are given, so EF Core
                    // prefixes each column with its navigation name. For example, Day3's
                    // FirstPages and Day14's FirstPages land in separate columns named
                    // Day3_FirstPages and Day14_FirstPages.
                    b.OwnsOne("ZALDERIX.Data.Tables.Invoice.PagePrice", "Daily", b1 =>
                        {
                            b1.Property<int>("PagePriceGroupId");

                            b1.Property<int>("FirstPages");

                            b1.Property<decimal>("FirstPrice");

                            b1.Property<int>("OriginalPages");

                            b1.Property<decimal>("OriginalPrice");

                            b1.Property<int>("SecondPages");

                            b1.Property<decimal>("SecondPrice");

                            // Sharing the group's key means each group has at most one Daily price
                            // set. The same holds for each of the other six tiers.
                            b1.HasKey("PagePriceGroupId");

                            b1.ToTable("PagePriceGroups");

                            b1.HasOne("ZALDERIX.Data.Tables.Invoice.PagePriceGroup")
                                .WithOne("Daily")
                                .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePrice", "PagePriceGroupId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });

                    // Day14 repeats the Daily layout, and only the navigation name differs. That
                    // name is what keeps its columns apart from the other tiers' columns in the
                    // same row.
                    b.OwnsOne("ZALDERIX.Data.Tables.Invoice.PagePrice", "Day14", b1 =>
                        {
                            b1.Property<int>("PagePriceGroupId");

                            b1.Property<int>("FirstPages");

                            b1.Property<decimal>("FirstPrice");

                            b1.Property<int>("OriginalPages");

                            b1.Property<decimal>("OriginalPrice");

                            b1.Property<int>("SecondPages");

                            b1.Property<decimal>("SecondPrice");

                            b1.HasKey("PagePriceGroupId");

                            b1.ToTable("PagePriceGroups");

                            b1.HasOne("ZALDERIX.Data.Tables.Invoice.PagePriceGroup")
                                .WithOne("Day14")
                                .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePrice", "PagePriceGroupId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });

                    b.OwnsOne("ZALDERIX.Data.Tables.Invoice.PagePrice", "Day3", b1 =>
                        {
                            b1.Property<int>("PagePriceGroupId");

                            b1.Property<int>("FirstPages");

                            b1.Property<decimal>("FirstPrice");

                            b1.Property<int>("OriginalPages");

                            b1.Property<decimal>("OriginalPrice");

                            b1.Property<int>("SecondPages");

                            b1.Property<decimal>("SecondPrice");

                            b1.HasKey("PagePriceGroupId");

                            b1.ToTable("PagePriceGroups");

                            b1.HasOne("ZALDERIX.Data.Tables.Invoice.PagePriceGroup")
                                .WithOne("Day3")
                                .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePrice", "PagePriceGroupId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });

                    b.OwnsOne("ZALDERIX.Data.Tables.Invoice.PagePrice", "Expedited", b1 =>
                        {
                            b1.Property<int>("PagePriceGroupId");

                            b1.Property<int>("FirstPages");

                            b1.Property<decimal>("FirstPrice");

                            b1.Property<int>("OriginalPages");

                            b1.Property<decimal>("OriginalPrice");

                            b1.Property<int>("SecondPages");

                            b1.Property<decimal>("SecondPrice");

                            b1.HasKey("PagePriceGroupId");

                            b1.ToTable("PagePriceGroups");

                            b1.HasOne("ZALDERIX.Data.Tables.Invoice.PagePriceGroup")
                                .WithOne("Expedited")
                                .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePrice", "PagePriceGroupId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });

                    b.OwnsOne("ZALDERIX.Data.Tables.Invoice.PagePrice", "Hourly", b1 =>
                        {
                            b1.Property<int>("PagePriceGroupId");

                            b1.Property<int>("FirstPages");

                            b1.Property<decimal>("FirstPrice");

                            b1.Property<int>("OriginalPages");

                            b1.Property<decimal>("OriginalPrice");

                            b1.Property<int>("SecondPages");

                            b1.Property<decimal>("SecondPrice");

                            b1.HasKey("PagePriceGroupId");

                            b1.ToTable("PagePriceGroups");

                            b1.HasOne("ZALDERIX.Data.Tables.Invoice.PagePriceGroup")
                                .WithOne("Hourly")
                                .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePrice", "PagePriceGroupId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });

                    b.OwnsOne("ZALDERIX.Data.Tables.Invoice.PagePrice", "Ordinary", b1 =>
                        {
                            b1.Property<int>("PagePriceGroupId");

                            b1.Property<int>("FirstPages");

                            b1.Property<decimal>("FirstPrice");

                            b1.Property<int>("OriginalPages");

                            b1.Property<decimal>("OriginalPrice");

                            b1.Property<int>("SecondPages");

                            b1.Property<decimal>("SecondPrice");

                            b1.HasKey("PagePriceGroupId");

                            b1.ToTable("PagePriceGroups");

                            b1.HasOne("ZALDERIX.Data.Tables.Invoice.PagePriceGroup")
                                .WithOne("Ordinary")
                                .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePrice", "PagePriceGroupId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });

                    b.OwnsOne("ZALDERIX.Data.Tables.Invoice.PagePrice", "Realtime", b1 =>
                        {
                            b1.Property<int>("PagePriceGroupId");

                            b1.Property<int>("FirstPages");

                            b1.Property<decimal>("FirstPrice");

                            b1.Property<int>("OriginalPages");

                            b1.Property<decimal>("OriginalPrice");

                            b1.Property<int>("SecondPages");

                            b1.Property<decimal>("SecondPrice");

                            b1.HasKey("PagePriceGroupId");

                            b1.ToTable("PagePriceGroups");

                            b1.HasOne("ZALDERIX.Data.Tables.Invoice.PagePriceGroup")
                                .WithOne("Realtime")
                                .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePrice", "PagePriceGroupId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });
                });

            // Deleting a TranscriptRateGroup deletes every rate that references it. Rates whose
            // TranscriptRateGroupId is null are not affected.
            modelBuilder.Entity("ZALDERIX.Data.Tables.TranscriptRate.TranscriptRate", b =>
                {
                    b.HasOne("ZALDERIX.Data.Tables.TranscriptRate.TranscriptRateGroup", "TranscriptRateGroup")
                        .WithMany("TranscriptRates")
                        .HasForeignKey("TranscriptRateGroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
