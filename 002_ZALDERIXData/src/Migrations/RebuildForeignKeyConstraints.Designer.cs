using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ZALDERIX.Data;

namespace ZALDERIX.Data.Migrations
{
    partial class RebuildForeignKeyConstraints
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            modelBuilder.Entity("ZALDERIX.Data.Tables.Attendance.Day", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Caption");

                    b.Property<string>("CaseNo");

                    b.Property<int?>("ClarionId");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<DateTime>("EntryDateTime");

                    b.Property<string>("Hearing");

                    b.Property<decimal>("HoursAdminA");

                    b.Property<decimal>("HoursAdminB");

                    b.Property<decimal>("HoursClosed");

                    b.Property<decimal>("HoursNonSalary");

                    b.Property<decimal>("HoursSalary");

                    b.Property<decimal>("HoursTravel");

                    b.Property<bool>("IsAttendanceDay");

                    b.Property<bool>("IsHoliday");

                    b.Property<string>("Judge");

                    b.Property<decimal>("JudgesOfficial");

                    b.Property<decimal>("JudgesSubstitute");

                    b.Property<decimal>("LeaveHours");

                    b.Property<string>("LeaveSpecify");

                    b.Property<int>("LeaveType");

                    b.Property<decimal>("MagistratesOfficial");

                    b.Property<decimal>("MagistratesSubstitute");

                    b.Property<decimal>("MilesTravel");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.Property<string>("Notes");

                    b.Property<int>("OrdinaryPages");

                    b.Property<decimal>("OthersOfficial");

                    b.Property<string>("OthersSpecify");

                    b.Property<decimal>("OthersSubstitute");

                    b.Property<string>("Place");

                    b.Property<int>("RealtimePages");

                    b.Property<bool>("UsesTime");

                    b.HasKey("Id");

                    b.HasIndex("EntryDateTime");

                    b.ToTable("TimeAttendances");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Attendance.Hearing", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AttorneysJson");

                    b.Property<string>("CaseCaption");

                    b.Property<string>("CaseNumber");

                    b.Property<string>("City");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<int>("DayId");

                    b.Property<TimeSpan>("End");

                    b.Property<string>("HearingType");

                    b.Property<decimal>("Hours");

                    b.Property<decimal>("HoursForBreaks");

                    b.Property<int>("JudgeCapacity");

                    b.Property<string>("JudgeInitials");

                    b.Property<int>("JudgeType");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.Property<string>("Notes");

                    b.Property<int>("OrdinaryPages");

                    b.Property<string>("OtherJudgeDescription");

                    b.Property<int>("RealtimePages");

                    b.Property<TimeSpan>("Start");

                    b.HasKey("Id");

                    b.HasIndex("DayId");

                    b.ToTable("Hearings");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.City", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CityName");

                    b.Property<int?>("ClarionId");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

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

                    b.Property<int?>("ClarionId");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<int?>("FirmId");

                    b.Property<string>("FirstName")
                        .IsRequired();

                    b.Property<string>("LastName")
                        .IsRequired();

                    b.Property<string>("MiddleInitial");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.Property<string>("PrivateEmail");

                    b.Property<string>("PrivateFax");

                    b.Property<string>("PrivatePhone");

                    b.HasKey("Id");

                    b.HasIndex("FirmId");

                    b.ToTable("Clients");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.DepreciationItem", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("AcquiredDate");

                    b.Property<decimal>("Amount");

                    b.Property<int?>("ClarionId");

                    b.Property<decimal>("Cost");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<int>("DepreciationYear");

                    b.Property<DateTime>("EntryDate");

                    b.Property<string>("Method");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.Property<decimal>("PreviousDepreciation");

                    b.Property<string>("PropertyDescription");

                    b.Property<decimal>("Rate");

                    b.HasKey("Id");

                    b.ToTable("DepreciationItems");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Expense", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<decimal>("Amount");

                    b.Property<string>("CheckNumber");

                    b.Property<int?>("ClarionId");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<DateTime>("ExpenseDate");

                    b.Property<int>("ExpenseType");

                    b.Property<string>("InvoiceNumber");

                    b.Property<string>("Itemize");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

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

                    b.Property<int?>("ClarionId");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<string>("Email");

                    b.Property<string>("Fax");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.Property<string>("Name");

                    b.Property<string>("Phone");

                    b.Property<string>("State");

                    b.Property<string>("Zip");

                    b.HasKey("Id");

                    b.HasIndex("Name")
                        .IsUnique();

                    b.ToTable("Firms");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.HearingType", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("ClarionId");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<string>("Hearing");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.HasKey("Id");

                    b.HasIndex("Hearing")
                        .IsUnique();

                    b.ToTable("HearingTypes");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.ImportHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<string>("ExceptionMessage");

                    b.Property<DateTimeOffset>("ImportDate");

                    b.Property<string>("ImportPath");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.Property<string>("SoftwareVersion");

                    b.Property<bool>("Successful");

                    b.HasKey("Id");

                    b.ToTable("ImportHistory");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.Invoice", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AppealCaseNo");

                    b.Property<DateTime?>("AppealDueDate");

                    b.Property<int>("ApplicableType");

                    b.Property<int>("AttorneyDefender");

                    b.Property<string>("CaseNo");

                    b.Property<int?>("ClarionId");

                    b.Property<int?>("ClientId");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<int>("CriminalCivil");

                    b.Property<string>("DCNClassification");

                    b.Property<string>("Defendant");

                    b.Property<DateTime?>("DeliveryDate");

                    b.Property<string>("Discriminator")
                        .IsRequired();

                    b.Property<DateTime>("EntryDate");

                    b.Property<bool>("Forgiven");

                    b.Property<int>("InvoiceNo");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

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

                    b.HasDiscriminator<string>("Discriminator").HasValue("Invoice");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.PagePriceGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<decimal>("MiscCharge");

                    b.Property<string>("MiscDescription");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.Property<int>("PagePriceInvoiceId");

                    b.HasKey("Id");

                    b.HasIndex("PagePriceInvoiceId")
                        .IsUnique();

                    b.ToTable("PagePriceGroups");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Judge", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("ClarionId");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<string>("FullName");

                    b.Property<string>("Initials");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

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

                    b.Property<int?>("ClarionId");

                    b.Property<string>("ContactPerson");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<string>("Email");

                    b.Property<int>("ExpenseCategory");

                    b.Property<string>("Fax");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.Property<string>("Name");

                    b.Property<string>("Phone");

                    b.Property<string>("State");

                    b.Property<string>("TollFree");

                    b.Property<string>("Website");

                    b.Property<string>("Zip");

                    b.HasKey("Id");

                    b.ToTable("Payees");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.TranscriptRate", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("BeginningDate");

                    b.Property<int?>("ClarionId");

                    b.Property<DateTimeOffset>("CreationTimestamp");

                    b.Property<DateTimeOffset>("ModificationTimestamp");

                    b.HasKey("Id");

                    b.HasIndex("BeginningDate")
                        .IsUnique();

                    b.ToTable("TranscriptRates");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.CJA24Invoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.Invoice");

                    b.Property<string>("ApportionedWith");

                    b.Property<decimal>("Apportionment");

                    b.Property<bool>("CommercialDuplication");

                    b.Property<bool>("DefendantArgument");

                    b.Property<bool>("DefendantOpeningStatements");

                    b.Property<int>("DeliveryType");

                    b.Property<string>("DistrictCode");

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

            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.PagePriceInvoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.Invoice");

                    b.Property<decimal>("LateDiscount");

                    b.Property<int>("PagePriceGroupId");

                    b.HasDiscriminator().HasValue("PagePriceInvoice");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.AO44Invoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.PagePriceInvoice");

                    b.Property<decimal>("AdditionalTax");

                    b.Property<decimal>("Deposit");

                    b.Property<string>("DepositCheckNo");

                    b.Property<DateTime?>("DepositDate");

                    b.Property<int>("GovernmentPrivate");

                    b.Property<bool>("InRe");

                    b.Property<string>("InReText");

                    b.Property<string>("PaidByCheckNo");

                    b.Property<decimal>("Refund");

                    b.Property<string>("RefundCheckNo");

                    b.Property<DateTime?>("RefundDate");

                    b.Property<decimal>("TaxRate");

                    b.HasDiscriminator().HasValue("AO44Invoice");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.DOJInvoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.PagePriceInvoice");

                    b.HasDiscriminator().HasValue("DOJInvoice");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Invoice.LA1034Invoice", b =>
                {
                    b.HasBaseType("ZALDERIX.Data.Tables.Invoice.PagePriceInvoice");

                    b.HasDiscriminator().HasValue("LA1034Invoice");
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Attendance.Hearing", b =>
                {
                    b.HasOne("ZALDERIX.Data.Tables.Attendance.Day", "Day")
                        .WithMany("Hearings")
                        .HasForeignKey("DayId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ZALDERIX.Data.Tables.Client", b =>
                {
                    b.HasOne("ZALDERIX.Data.Tables.Firm", "Firm")
                        .WithMany()
                        .HasForeignKey("FirmId");
                });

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
                        .HasForeignKey("ClientId");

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
                    b.HasOne("ZALDERIX.Data.Tables.Invoice.PagePriceInvoice", "PagePriceInvoice")
                        .WithOne("PagePriceGroup")
                        .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePriceGroup", "PagePriceInvoiceId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.OwnsOne("ZALDERIX.Data.Tables.Invoice.PagePrice", "Daily", b1 =>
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
                                .WithOne("Daily")
                                .HasForeignKey("ZALDERIX.Data.Tables.Invoice.PagePrice", "PagePriceGroupId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });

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

            modelBuilder.Entity("ZALDERIX.Data.Tables.TranscriptRate", b =>
                {
                    b.OwnsOne("ZALDERIX.Data.Tables.TranscriptRateGroup", "GovernmentCivil", b1 =>
                        {
                            b1.Property<int>("TranscriptRateId");

                            b1.HasKey("TranscriptRateId");

                            b1.ToTable("TranscriptRates");

                            b1.HasOne("ZALDERIX.Data.Tables.TranscriptRate")
                                .WithOne("GovernmentCivil")
                                .HasForeignKey("ZALDERIX.Data.Tables.TranscriptRateGroup", "TranscriptRateId")
                                .OnDelete(DeleteBehavior.Cascade);

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "DailyRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("DailyRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "Day14Rate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("Day14Rate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "Day3Rate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("Day3Rate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "ExpeditedRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("ExpeditedRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "HourlyRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("HourlyRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "OrdinaryRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("OrdinaryRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "RealtimeRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("RealtimeRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });
                        });

                    b.OwnsOne("ZALDERIX.Data.Tables.TranscriptRateGroup", "GovernmentCriminal", b1 =>
                        {
                            b1.Property<int>("TranscriptRateId");

                            b1.HasKey("TranscriptRateId");

                            b1.ToTable("TranscriptRates");

                            b1.HasOne("ZALDERIX.Data.Tables.TranscriptRate")
                                .WithOne("GovernmentCriminal")
                                .HasForeignKey("ZALDERIX.Data.Tables.TranscriptRateGroup", "TranscriptRateId")
                                .OnDelete(DeleteBehavior.Cascade);

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "DailyRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("DailyRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "Day14Rate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("Day14Rate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "Day3Rate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("Day3Rate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "ExpeditedRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("ExpeditedRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "HourlyRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("HourlyRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "OrdinaryRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("OrdinaryRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "RealtimeRate", b2 =>
                                {
                                    b2.Property<int>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("RealtimeRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });
                        });

                    b.OwnsOne("ZALDERIX.Data.Tables.TranscriptRateGroup", "PrivateCivil", b1 =>
                        {
                            b1.Property<int>("TranscriptRateId");

                            b1.HasKey("TranscriptRateId");

                            b1.ToTable("TranscriptRates");

                            b1.HasOne("ZALDERIX.Data.Tables.TranscriptRate")
                                .WithOne("PrivateCivil")
                                .HasForeignKey("ZALDERIX.Data.Tables.TranscriptRateGroup", "TranscriptRateId")
                                .OnDelete(DeleteBehavior.Cascade);

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "DailyRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("DailyRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "Day14Rate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("Day14Rate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "Day3Rate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("Day3Rate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "ExpeditedRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("ExpeditedRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "HourlyRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("HourlyRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "OrdinaryRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("OrdinaryRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "RealtimeRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("RealtimeRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });
                        });

                    b.OwnsOne("ZALDERIX.Data.Tables.TranscriptRateGroup", "PrivateCriminal", b1 =>
                        {
                            b1.Property<int>("TranscriptRateId");

                            b1.HasKey("TranscriptRateId");

                            b1.ToTable("TranscriptRates");

                            b1.HasOne("ZALDERIX.Data.Tables.TranscriptRate")
                                .WithOne("PrivateCriminal")
                                .HasForeignKey("ZALDERIX.Data.Tables.TranscriptRateGroup", "TranscriptRateId")
                                .OnDelete(DeleteBehavior.Cascade);

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "DailyRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("DailyRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "Day14Rate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("Day14Rate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "Day3Rate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("Day3Rate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "ExpeditedRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("ExpeditedRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "HourlyRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("HourlyRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "OrdinaryRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("OrdinaryRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });

                            b1.OwnsOne("ZALDERIX.Data.Tables.TranscriptSingleRate", "RealtimeRate", b2 =>
                                {
                                    b2.Property<int?>("TranscriptRateGroupTranscriptRateId");

                                    b2.Property<decimal>("Copy1");

                                    b2.Property<decimal>("Copy2");

                                    b2.Property<decimal>("Original");

                                    b2.HasKey("TranscriptRateGroupTranscriptRateId");

                                    b2.ToTable("TranscriptRates");

                                    b2.HasOne("ZALDERIX.Data.Tables.TranscriptRateGroup")
                                        .WithOne("RealtimeRate")
                                        .HasForeignKey("ZALDERIX.Data.Tables.TranscriptSingleRate", "TranscriptRateGroupTranscriptRateId")
                                        .OnDelete(DeleteBehavior.Cascade);
                                });
                        });
                });
#pragma warning restore 612, 618
        }
    }
}
