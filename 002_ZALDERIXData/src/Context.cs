/*
 * Defines the Entity Framework Core model for the application's SQLite database, plus queries that
 * load invoices together with their related data. Context exposes one DbSet per table, and
 * OnModelCreating maps each entity's timestamps, keys, unique indexes, table names, owned types,
 * foreign-key delete behavior and value converters. CompleteInvoices and GetAllInvoicesAsync
 * combine page-price and CJA24 invoices, each shaped by the IncludeClientFirm and
 * IncludePagePrices extensions. DesignTimeContextFactory gives EF tooling an in-memory SQLite
 * context, so migrations can be built without a database file.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Data.PersistenceStores;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Data.PersistenceStores.Roaming;

namespace ZALDERIX.Data
{
    public class Context : DbContext
    {
        /// <summary>
        /// Used when options are built elsewhere; DataContext passes its DatabaseDbContextOptions
        /// here the first time its DbContext property is read.
        /// </summary>
        public Context(DbContextOptions<Context> contextOptions) : base(contextOptions) { }

        /// <summary>
        /// Builds SQLite options from a path; for example "data.db" becomes the connection string
        /// "Data Source=data.db", and DesignTimeContextFactory's ":memory:" gives an in-memory
        /// database.
        /// </summary>
        public Context(string filename) : base(new DbContextOptionsBuilder<Context>().UseSqlite($"Data Source={filename}").Options) { }

        /// <summary>
        /// Static, so one factory serves every Context instance; OnConfiguring attaches it, which
        /// routes EF Core's log output to the Debug logger provider.
        /// </summary>
        private static readonly LoggerFactory _loggerFactory = new LoggerFactory(new[] { new Microsoft.Extensions.Logging.Debug.DebugLoggerProvider() });

        /// <summary>
        /// EF Core assigns these sets when the context is constructed; the private setter keeps
        /// callers from replacing them, and virtual lets derived types override them.
        /// </summary>
        public virtual DbSet<Tables.Firm> Firms { get; private set; }
        public virtual DbSet<Tables.Client> Clients { get; private set; }
        public virtual DbSet<Tables.Judge> Judges { get; private set; }
        public virtual DbSet<Tables.City> Cities { get; private set; }
        public virtual DbSet<Tables.TranscriptRate.TranscriptRate> TranscriptRates { get; private set; }
        public virtual DbSet<Tables.TranscriptRate.TranscriptRateGroup> TranscriptRateGroups { get; private set; }
        public virtual DbSet<Tables.Payee> Payees { get; private set; }
        public virtual DbSet<Tables.Expense> Expenses { get; private set; }
        public virtual DbSet<Tables.DepreciationItem> DepreciationItems { get; private set; }
        public virtual DbSet<Tables.Attendance.Day> Days { get; private set; }
        public virtual DbSet<Tables.HearingType> HearingTypes { get; private set; }
        /// <summary>
        /// Invoices is the base set. The OfType calls below show that PagePriceInvoice and
        /// CJA24Invoice derive from Invoice, and derived types are stored in the single Invoices
        /// table configured in OnModelCreating.
        /// </summary>
        public virtual DbSet<Tables.Invoice.Invoice> Invoices { get; private set; }
        public virtual DbSet<Tables.Invoice.PagePriceInvoice> PagePriceInvoices { get; private set; }
        public virtual DbSet<Tables.Invoice.AO44Invoice> AO44Invoices { get; private set; }
        public virtual DbSet<Tables.Invoice.CJA24Invoice> CJA24Invoices { get; private set; }
        public virtual DbSet<Tables.Invoice.LA1034Invoice> LA1034Invoices { get; private set; }
        public virtual DbSet<Tables.Invoice.PrivateInvoice> PrivateInvoices { get; private set; }
        public virtual DbSet<Tables.Attendance.Hearing> Hearings { get; private set; }
        public virtual DbSet<Tables.Attendance.HearingTimeSpan> HearingTimeSpans { get; private set; }
        public virtual DbSet<Tables.RoamingConfig> RoamingConfiguration { get; private set; }

        /// <summary>
        /// OfType filters by invoice type inside the SQL query, and the two Include extensions
        /// attach the related client, firm and page-price data to the same query.
        /// </summary>
        public IQueryable<Tables.Invoice.PagePriceInvoice> CompletePagePriceInvoices => Invoices.OfType<Tables.Invoice.PagePriceInvoice>().IncludeClientFirm().IncludePagePrices();
        
        /// <summary>
        /// Unlike page-price invoices, these get only IncludeClientFirm, because CJA24 invoices
        /// have no page-price group to load.
        /// </summary>
        public IQueryable<Tables.Invoice.CJA24Invoice> CompleteCJA24Invoices => Invoices.OfType<Tables.Invoice.CJA24Invoice>().IncludeClientFirm();

        /// <summary>
        /// The Cast is needed because Concat requires both sides to have the same element type.
        /// Only page-price and CJA24 invoices appear in the result.
        /// </summary>
        public IQueryable<Tables.Invoice.Invoice> CompleteInvoices
            => CompletePagePriceInvoices.Cast<Tables.Invoice.Invoice>()
            .Concat(CompleteCJA24Invoices);

        /// <summary>
        /// Runs the two queries one after the other, because a DbContext does not allow concurrent
        /// operations, then joins the lists in memory with page-price invoices first. The value
        /// returned is a lazy Concat over two materialised lists, not a list. ConfigureAwait(true)
        /// resumes each await on the caller's captured context.
        /// </summary>
        public async Task<IEnumerable<Tables.Invoice.Invoice>> GetAllInvoicesAsync(CancellationToken ct = default)
        {
            var pagePriceInvoices = await CompletePagePriceInvoices.Cast<Tables.Invoice.Invoice>().ToListAsync(ct).ConfigureAwait(true);
            var cja24Invoices = await CompleteCJA24Invoices.ToListAsync(ct).ConfigureAwait(true);
            return pagePriceInvoices.Concat(cja24Invoices);
        }

        /// <summary>
        /// Runs for every context whichever constructor was used, so the shared logger factory is
        /// always added on top of the supplied options.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder builder)
        {
            builder.UseLoggerFactory(_loggerFactory);
        }

        /// <summary>
        /// Repeated modelBuilder.Entity&lt;T&gt;() calls return a builder for the same entity type,
        /// so separate statements for one type add to a single configuration.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            if (modelBuilder == null) { throw new ArgumentNullException(nameof(modelBuilder)); }

            // HasTimestamps
            modelBuilder.Entity<Tables.City>().HasTimestamps();
            // Unique index: saving a second City with an existing CityName fails with a database
            // constraint error on SaveChanges; the same applies to Judge initials, HearingType
            // names, Firm names and invoice numbers below.
            modelBuilder.Entity<Tables.City>().HasIndex(c => c.CityName).IsUnique();

            modelBuilder.Entity<Tables.Judge>().HasTimestamps();
            modelBuilder.Entity<Tables.Judge>().HasIndex(j => j.Initials).IsUnique();

            modelBuilder.Entity<Tables.HearingType>().HasTimestamps();
            modelBuilder.Entity<Tables.HearingType>().HasIndex(h => h.Hearing).IsUnique();

            // Firm
            modelBuilder.Entity<Tables.Firm>().HasTimestamps();
            modelBuilder.Entity<Tables.Firm>().HasIndex(f => f.Name).IsUnique();

            // Client
            modelBuilder.Entity<Tables.Client>().HasTimestamps();

            // Client-Firm
            modelBuilder.Entity<Tables.Client>()
                .HasOne(c => c.Firm)
                .WithMany()
                .HasForeignKey(c => c.FirmId)
                .OnDelete(DeleteBehavior.SetNull);

            // Invoice
            var invoiceBuilder = modelBuilder.Entity<Tables.Invoice.Invoice>();
            // Deleting a Client sets ClientId to null on its invoices, just as deleting a Firm
            // nulls Client.FirmId above, so invoices and clients outlive the rows they point to.
            invoiceBuilder.HasTimestamps();
            invoiceBuilder.HasKey(i => i.Id);
            // Derived invoice types share this table rather than getting tables of their own.
            invoiceBuilder.ToTable("Invoices");
            invoiceBuilder.HasIndex(i => i.InvoiceNo).IsUnique();
            // InvoiceClient is an owned type: its properties become columns of the Invoices row,
            // and it has no key or table of its own. It is stored separately from the Client
            // navigation configured next.
            invoiceBuilder.OwnsOne(i => i.InvoiceClient);

            // Invoice-Client
            invoiceBuilder.HasOne(i => i.Client)
                .WithMany()
                .HasForeignKey(i => i.ClientId)
                .OnDelete(DeleteBehavior.SetNull);

            // Rates point to their group through the relationship set up in
            // ConfigureTranscriptRates; both helpers share the same id-conversion and
            // value-generation scheme.
            ConfigureTranscriptRates(modelBuilder);

            ConfigureTranscriptRateGroups(modelBuilder);

            // PagePriceInvoice
            modelBuilder.Entity<Tables.Invoice.PagePriceInvoice>()
                .HasOne(ppi => ppi.PagePriceGroup)
                .WithOne(ppg => ppg.PagePriceInvoice)
                .HasForeignKey<Tables.Invoice.PagePriceGroup>(ppg => ppg.PagePriceInvoiceId)
                .OnDelete(DeleteBehavior.Cascade);

            // PagePriceGroup
            modelBuilder.Entity<Tables.Invoice.PagePriceGroup>().HasTimestamps();

            // Each rate bucket (Ordinary, Day14, Expedited and so on) is stored as columns of the
            // PagePriceGroup row. The group is tied one-to-one to its invoice through
            // PagePriceInvoiceId and is deleted along with that invoice.
            modelBuilder.Entity<Tables.Invoice.PagePriceGroup>().OwnsOne(ppg => ppg.Ordinary);
            modelBuilder.Entity<Tables.Invoice.PagePriceGroup>().OwnsOne(ppg => ppg.Day14);

            modelBuilder.Entity<Tables.Invoice.PagePriceGroup>().OwnsOne(ppg => ppg.Expedited);
            modelBuilder.Entity<Tables.Invoice.PagePriceGroup>().OwnsOne(ppg => ppg.Day3);
            modelBuilder.Entity<Tables.Invoice.PagePriceGroup>().OwnsOne(ppg => ppg.Daily);
            modelBuilder.Entity<Tables.Invoice.PagePriceGroup>().OwnsOne(ppg => ppg.Hourly);
            modelBuilder.Entity<Tables.Invoice.PagePriceGroup>().OwnsOne(ppg => ppg.Realtime);

            // Hearing
            modelBuilder.Entity<Tables.Attendance.Hearing>().HasTimestamps();
            modelBuilder.Entity<Tables.Attendance.Hearing>().HasKey(c => c.Id);
            // A hearing must belong to a Day. Deleting a Day deletes its hearings, and through the
            // HearingTimeSpan mapping below, their time spans as well.
            modelBuilder.Entity<Tables.Attendance.Hearing>()
                .HasOne(h => h.Day)
                .WithMany(d => d.Hearings)
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);

            // Day
            modelBuilder.Entity<Tables.Attendance.Day>().HasTimestamps();
            // Day is keyed by its date, so there is at most one Day row per calendar date.
            // DateOnlyValueConverter stores the date as a string, which makes that string the
            // primary key value.
            modelBuilder.Entity<Tables.Attendance.Day>().HasKey(d => d.EntryDate);
            modelBuilder.Entity<Tables.Attendance.Day>().Property(d => d.EntryDate)
                .IsRequired()
                .HasConversion<string>(DateOnlyValueConverter.Instance);
            // The table name differs from the Days set name, so raw SQL must use TimeAttendances.
            modelBuilder.Entity<Tables.Attendance.Day>().ToTable("TimeAttendances");

            // HearingTimeSpan
            var htsModelBuilder = modelBuilder.Entity<Tables.Attendance.HearingTimeSpan>();
            htsModelBuilder.HasTimestamps();
            htsModelBuilder.HasKey(x => x.Id);
            htsModelBuilder.ToTable("HearingTimeSpans");
            // The foreign key is named by a string, so it need not exist as a property on
            // HearingTimeSpan; if it does not, EF Core tracks it as a shadow property.
            htsModelBuilder.HasOne(hts => hts.Hearing)
                .WithMany(h => h.HearingTimeSpans)
                .HasForeignKey("HearingId")
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);
            // Start and End pass through ClockTimeValueConverter on every read and write, so
            // queries filtering on them compare the converted stored form.
            htsModelBuilder.Property(x => x.Start).HasConversion(ClockTimeValueConverter.Instance);
            htsModelBuilder.Property(x => x.End).HasConversion(ClockTimeValueConverter.Instance);

            // Payee
            var payeeModelBuilder = modelBuilder.Entity<Tables.Payee>();
            payeeModelBuilder.HasTimestamps();
            payeeModelBuilder.HasKey(x => x.Id);
            payeeModelBuilder.ToTable("Payees");

            // Expenses
            var expenseModelBuilder = modelBuilder.Entity<Tables.Expense>();
            expenseModelBuilder.HasTimestamps();
            expenseModelBuilder.HasKey(x => x.Id);
            expenseModelBuilder.ToTable("Expenses");
            // Every Expense needs a Payee, and deleting a Payee deletes all of its expenses.
            expenseModelBuilder.HasOne(x => x.Payee)
                .WithMany()
                .HasForeignKey(x => x.PayeeId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);

            // Depreciation item
            var diModelBuilder = modelBuilder.Entity<Tables.DepreciationItem>();
            diModelBuilder.HasTimestamps();
            diModelBuilder.HasKey(x => x.Id);
            diModelBuilder.ToTable("DepreciationItems");

            // Roaming config

            var roamingConfigEntityBuilder = modelBuilder.Entity<Tables.RoamingConfig>();
            roamingConfigEntityBuilder.HasTimestamps();
            // Key is the primary key, so each configuration key has exactly one row.
            roamingConfigEntityBuilder.HasKey(x => x.Key);
            roamingConfigEntityBuilder.Property(x => x.Key).IsRequired();
            roamingConfigEntityBuilder.ToTable("RoamingConfiguration");
        }

        /// <summary>
        /// Rate Ids are stored as strings through TranscriptRateIdEfConverter. ValueGeneratedOnAdd
        /// with the custom generator means EF Core assigns a new Id on the client when an entity
        /// with an unset Id is added, before it is inserted.
        /// </summary>
        private static void ConfigureTranscriptRates(ModelBuilder modelBuilder)
        {
            var transcriptRateEntityBuilder = modelBuilder.Entity<Tables.TranscriptRate.TranscriptRate>();
            transcriptRateEntityBuilder.ToTable("TranscriptRates");
            transcriptRateEntityBuilder.HasKey(x => x.Id);

            transcriptRateEntityBuilder.Property(x => x.Id)
                .HasConversion<string>(TranscriptRateIdEfConverter.Instance)
                .ValueGeneratedOnAdd()
                .HasValueGenerator<TranscriptRateIdValueGenerator>();

            // Deleting a group deletes its rates. The foreign key is named by a string, just as
            // for HearingTimeSpan.
            transcriptRateEntityBuilder.HasOne(x => x.TranscriptRateGroup)
                .WithMany(x => x.TranscriptRates)
                .HasForeignKey("TranscriptRateGroupId")
                .OnDelete(DeleteBehavior.Cascade);
        }

        private static void ConfigureTranscriptRateGroups(ModelBuilder modelBuilder)
        {
            var transcriptRateGroupEntityBuilder = modelBuilder.Entity<Tables.TranscriptRate.TranscriptRateGroup>();
            transcriptRateGroupEntityBuilder.ToTable("TranscriptRateGroups");
            transcriptRateGroupEntityBuilder.HasKey(x => x.Id);

            // Same scheme as rate Ids: group Ids are string-converted and generated on add by
            // TranscriptRateGroupIdValueGenerator.
            transcriptRateGroupEntityBuilder.Property(x => x.Id)
                .HasConversion<string>(TranscriptRateGroupIdEfConverter.Instance)
                .ValueGeneratedOnAdd()
                .HasValueGenerator<TranscriptRateGroupIdValueGenerator>();
        }
    }

    /// <summary>
    /// EF Core design-time tools call this to obtain a context. The args are ignored, and
    /// ":memory:" means no file is created, because only the model is needed.
    /// </summary>
    public class DesignTimeContextFactory : Microsoft.EntityFrameworkCore.Design.IDesignTimeDbContextFactory<Context>
    {
        public Context CreateDbContext(string[] args) { return new Context(":memory:"); }
    }
}
